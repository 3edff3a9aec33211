/*
 * Switches the music connection through SoundManager.PlayConnection according to the scene or
 * screen. When the flag is set, Awake subscribes to sceneLoaded; OnDestroy unsubscribes either
 * way, and removing a handler that was never added does nothing. Callback plays "InGame" at once
 * on a screen whose id contains "Grid". On any other screen it waits three seconds, then plays the
 * connection named after the active scene.
 */
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Group.ZKW;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Main.Common.src.MonoBehaviours;

public class MusicFader : MonoBehaviour, ICallbackReciever {

    public bool _OvverideSoundSceneManager;

    public void Awake()
    {
        if (_OvverideSoundSceneManager)
        {
            SceneManager.sceneLoaded += SceneChangeCallback;
        }
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneChangeCallback;
    }

    public void SceneChangeCallback(Scene scene, LoadSceneMode mode)
    {
        if ( _OvverideSoundSceneManager)
        {
            // Any scene whose name contains "Game" selects the in-game music.
            if (scene.name.Contains("Game"))
                SoundManager.PlayConnection("InGame");
            else
                SoundManager.PlayConnection("MainScene");
        }
    }

    public void Callback()
    {
        if(ScreenHolder.Instance._CurrentScreenItem._ScreenId.Contains("Grid"))
        {
            SoundManager.PlayConnection("InGame");
        }
        else
        {
            StartCoroutine(FadeMusic());
        }
    }

    private IEnumerator FadeMusic()
    {
        yield return new WaitForSeconds(3f);

        // The screen is checked again after the wait, because the user may have moved to a Grid
        // screen during those three seconds.
        if (!ScreenHolder.Instance._CurrentScreenItem._ScreenId.Contains("Grid"))
        {
            SoundManager.PlayConnection(SceneManager.GetActiveScene().name);
        }
           
    

    }
}
