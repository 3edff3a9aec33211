/*
 * Boot scene that saves the game model, applies audio settings from the saved state, cancels
 * reminders and loads SelectGameScene in the background. LoadScene holds activation back once
 * loading reaches 0.9. Update then releases it once m_animationsDone is set, which Start does
 * immediately.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;
using Assets.Main.Common.src.GameModels.Enums;
using Assets.Main.TicTacToeGlow.src.app.helpers;
using Assets.Main.TicTacToeGlow.src.app.model;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using Assets.External_Assets.Utils;

public class LoaderScene : MonoBehaviour
{
	private AsyncOperation m_async;
	/// <summary>
	/// Set after the switch so that Update releases activation only once.
	/// </summary>
	private bool m_fading = false;
	private bool m_animationsDone;
    // Use this for initialization
    void Awake()
    {
		Application.runInBackground = true;
	    Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    void Start()
    {
		GameModel.Instance.Save ();
	    StartCoroutine(LoadScene( "SelectGameScene"));
	    SoundManager.SetVolumeSFX(0.35f);
	    SoundManager.PlayConnection("MainScene", true);
	    SoundManager.MuteMusic(false == GameModel.Instance._GameState.IsMusicEnabled);
	    SoundManager.MuteSFX(false == GameModel.Instance._GameState.IsSoundEnabled);
	    AnimationCompleted();
		NotificationsHelper.CancelReminders ();
    }

	IEnumerator Show()
	{
		yield return new WaitForSeconds ( 1f );
		Log.Debug ( "Show Panel" + PlayerAndNavigationPanelScript._Instance._ShowPanel );
		PlayerAndNavigationPanelScript._Instance.Show ();
	}

	private void AnimationCompleted()
	{
		m_animationsDone = true;
	}

	public void NotificationStart (string message)
	{
		Log.Debug ( "Start from notif Load Scene msg " + message );
	}


	IEnumerator LoadScene(string sceneName)
	{
		m_async = SceneManager.LoadSceneAsync(sceneName);
		// With activation disallowed, Unity stops progress at 0.9 until allowSceneActivation
		// becomes true. The loop below waits for that point.
		m_async.allowSceneActivation = false;

		while (m_async.progress < 0.9f)
		{
			yield return null;
		}
		ScreenSizeHelper.OwerrideResolution ( 540, 960 );
		yield return new WaitForSeconds ( 1f );
			
		// Yielding the operation resumes only after Update has allowed activation and the scene
		// has loaded.
		yield return m_async;
	}

	private void SwitchScene()
	{
		if (m_async != null)
		{
			m_async.allowSceneActivation = true;
		}
	}

	void Update()
	{
		if (m_animationsDone && m_async != null
			&& m_async.progress >= 0.9f && !m_fading)
		{
			SwitchScene();
			m_fading = true;
		}
	}
}
