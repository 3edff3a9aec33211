/*
 * Shows the main menu screen on Start and again after every scene load. In the scene-load case, it
 * first sets ScreenHolder's _Active flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Assets.Main.Draw_Lines_Extra.Scripts.Game;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.Utils;

public class SuperLinesSceneInit : MonoBehaviour
{
    private void Start()
    {
        ScreenHolder.Instance.ShowScreen(ScreenIds.SuperLinesMainMenuScreen);
    }

    void OnEnable()
    {
        // The handler is subscribed only while the component is enabled and removed in OnDisable,
        // so a disabled or destroyed component receives no callbacks.
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;
    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        Log.Debug("Level Loaded");
        Log.Debug(scene.name);
        Log.Debug(mode);
        ScreenHolder.Instance._Active = true;
        ScreenHolder.Instance.ShowScreen(ScreenIds.SuperLinesMainMenuScreen);
    }
}
