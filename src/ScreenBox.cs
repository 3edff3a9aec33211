/*
 * Draws a full-screen IMGUI placeholder for an interstitial or video ad with a centred Close
 * button. Closing destroys the object and calls Click, and the video path also tells the callback
 * from ShowVideo whether seven seconds passed since the component was enabled.
 */
using UnityEngine;

public class ScreenBox : MonoBehaviour {

	private bool m_ShowingInterest = false;
	private bool m_ShowingVideo = false;
	public System.Action Click;
	private float m_StartTime = 0.0f;
	private System.Action<bool> SIGNAL;

	void OnEnable()
	{
		// Closing the video before this moment reports false to the callback.
		m_StartTime = Time.time + 7.0f;
	}
	
	void OnGUI()
	{
		if(m_ShowingInterest)
		{		
			GUI.skin.button.fontSize = (int)(0.05f * Screen.width);
			GUI.skin.button.fontSize = Screen.width/ 20;
			// Font size is a twentieth of the screen width, for example 54 on a 1080-pixel-wide
			// screen.
			GUI.skin.box.fontSize = Screen.width/ 20;
			GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Interest");
			ButtonGui closeB = AddButton("Close");
			if(GUI.Button(closeB.rec, closeB.context))
			{
				CloseClick();
			}
		}

		if(m_ShowingVideo)
		{		
			GUI.skin.button.fontSize = (int)(0.05f * Screen.width);
			GUI.skin.button.fontSize = Screen.width/ 20;
			GUI.skin.box.fontSize = Screen.width/ 20;
			if(m_StartTime > Time.time)
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Video - " + (m_StartTime - Time.time).ToString());
			else
                GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Video - DONE");

            ButtonGui closeB = AddButton("Close");
			if(GUI.Button(closeB.rec, closeB.context))
			{
				CloseVideo();
			}
		}
	}

	void CloseVideo()
	{
		// SIGNAL is set only by ShowVideo, and Click must be assigned by the caller, since both
		// are invoked here without a null check.
		if(m_StartTime > Time.time)
			SIGNAL(false);
		else
			SIGNAL(true);

		m_ShowingVideo = false;
		Destroy(gameObject);
		Click();
	}

	public ButtonGui AddButton(string text)
	{
		GUIContent backGround = new GUIContent();
		backGround.text = text;
		// A 200×200 rect whose top-left corner sits 100 px left of and above the screen centre, so
		// the button is centred.
		return new ButtonGui(new Rect( Screen.width / 2-100, Screen.height / 2 - 100 , 200.0f, 200.0f ), backGround);
	}
	
	void CloseClick()
	{
		m_ShowingInterest = false;
		Destroy(gameObject);
		Click();
	}

	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowInterest()
	{
		m_ShowingInterest = true;
	}

	public void ShowVideo(System.Action<bool> signal)
	{
		SIGNAL = signal;
		m_ShowingVideo = true;
	}
}

public class ButtonGui
{
	public Rect rec;
	public GUIContent context;

	public ButtonGui(Rect rec, GUIContent context)
	{
		this.rec = rec;
		this.context = context;
	}
}
