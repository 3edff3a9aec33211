/*
 * Lazily creates one debug overlay object carrying a ScreenBox component and sends interstitial
 * and video display requests to it. A click on the overlay clears the cached instance, so the next
 * request builds a fresh overlay object.
 */
using System;
using UnityEngine;

public class ScreenBoxManager{

	private static ScreenBoxManager m_Instance;

	private ScreenBox m_GuiLayerView;

	public ScreenBoxManager(){
	    GameObject debugObject = new GameObject("~DynamicDebug");
        m_GuiLayerView = debugObject.AddComponent<ScreenBox>();
    }

	public static ScreenBoxManager Init(){
		if( m_Instance == null ) {
			m_Instance = new ScreenBoxManager();
		}
		return m_Instance;
	}
    public static void ShowInterst()
    {
        Init().m_GuiLayerView.ShowInterest();
        Init().m_GuiLayerView.Click = DestoryInterest;
    }

	public static void  ShowVideo (Action<bool> signal)
	{
		Init ().m_GuiLayerView.ShowVideo (signal);
		Init ().m_GuiLayerView.Click = DestoryInterest;
	}

    private static void DestoryInterest()
    {
        m_Instance = null;
    }
}
