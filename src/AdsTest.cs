/*
 * Start wires the test buttons and dropdowns to handlers, and while m_checkTime is true, Update
 * writes the time elapsed since _Timer into _TimerText every frame. Starttimer records a UTC start
 * and turns the display on, and Stoptimer turns it off. m_UseBasicSetup is cleared whenever the
 * network dropdown changes. When it is set, the interstitial and video handlers write "Game setup"
 * into _playedAd. Both video buttons call the same handler.
 */
using System;
using Assets.Main.src.app.utils;
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.UI;

public class AdsTest : MonoBehaviour
{
    public Dropdown _Company;
    public Dropdown _AdsNetwork;
    public Button SmartBanner;
    public Button NativeBanner;
    public Button ClassicBanner;
    public Button NativeBannerFallback;
	public Button ClassicBannerFallback;
    public Button Interest;
    public Button NativeInterest;
    public Button SkipVideo;
    public Button UnskipVideo;
    public Button _Clear;
    public Text _Info;
	public Text _TimerText;
    public Text _playedAd;

    public bool m_checkTime = false;

	private bool m_UseBasicSetup = false;

    void Start()
    {
        SmartBanner.onClick.AddListener(Smart);
        Interest.onClick.AddListener(ShowInterest);
        NativeInterest.onClick.AddListener(ShowPriorityInterest);
        SkipVideo.onClick.AddListener(ShowVideo);
		UnskipVideo.onClick.AddListener(ShowVideo);
        _Clear.onClick.AddListener(Clear);

        _Company.onValueChanged.AddListener(CompanyChanged);
        _AdsNetwork.onValueChanged.AddListener(AdChanged);
    }

	void Update()
	{	        
		if (m_checkTime)
		{
			// The elapsed time uses UtcNow, the same clock Starttimer stores, and the float
			// seconds go to FormatTimeIntervalDigital. For example, 75 seconds shows "01:15".
			_TimerText.text = DateTimeHelper.FormatTimeIntervalDigital((float)((DateTime.UtcNow - _Timer).TotalSeconds));
		}
	}

    private void Clear()
    {
    }

    private void Info(string type)
    {
    }

    private void CompanyChanged(int index)
    {
    }

    private void AdChanged(int index)
    {
		// Any change of network selection drops back to the non-basic path in ShowInterest and
		// ShowVideo.
		m_UseBasicSetup = false;
    }

    private void Smart()
    {
        Info("Smart");
    }


    private void Native()
    {
        Info("Native");
    }

    private void Classic()
    {
        Info("Classic");
    }

    private void ClassicFallback()
    {
    }

    private void NativeFallback()
    {
        Info("Native Fallback not existing");
    }

    private void ShowInterest()
    {
		if (m_UseBasicSetup) 
		{
			_playedAd.text = "Game setup";
		} 
		else{
		}

        Info("Interest");
    }
    private void ShowPriorityInterest()
    {
        Info("Interest");
    }

    private void ShowNativeInterest()
    {
    }

    private void ShowVideo()
    {
		if (m_UseBasicSetup) 
		{
			_playedAd.text = "Game setup";
		} 
		else{
		}
    }

	/// <summary>
	/// Only the flag is cleared, so _TimerText keeps the last elapsed value written before the
	/// stop.
	/// </summary>
	private void Stoptimer()
	{
		m_checkTime = false;
	}

	/// <summary>
	/// This is the UTC start instant that Update subtracts from UtcNow. Starttimer overwrites it,
	/// whatever value it had.
	/// </summary>
	public DateTime _Timer;

	private void Starttimer()
	{
		_Timer = DateTime.UtcNow;
		m_checkTime = true;
	}

	private void ShowVideoUnskip()
	{
		Signal Event = new Signal ();
		Event.AddListener (Stoptimer);
	}
}
