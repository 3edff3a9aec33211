/*
 * Shows one selector dot per available game, lights the current one and steps between games by id.
 * Enabling reads the saved game id, sets the arrows for the ends of the range, logs the load and
 * lights the dot. Each switch stores and saves the new id in GameModel, logs it, clears the
 * current screen and loads the game's scene.
 */
using System;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class GamePicker : MonoBehaviour
{
    public Button _Forward;
    public Button _Back;
    public Transform _Selector;
    public GameObject _SelectorPointPrefab;
    /// <summary>
    /// One entry per available game, in the same order as GameSettings._AvaliableGames, so index i
    /// lights game i.
    /// </summary>
    private DynamicMaterial[] m_GameSelection;
    private GameDefinition m_currentGame;

    private void OnEnable()
    {
        if (m_GameSelection == null)
        {
            InitSelector();
        }

        // First throws if no available game has the saved id, so the saved id must match a listed
        // game.
        m_currentGame = GameSettings._AvaliableGames.First(x => x._Id == GameModel.Instance._GameState._CurrentGameId);

        SetButtons();

        AnalyticsHelper.LogEvent("Game", "LoadedGame", m_currentGame._Name);

        SelectGame();
    }

    private void Refresh()
    {
        if(m_GameSelection == null)
        {
            InitSelector();
        }

        SetButtons();

        SelectGame();
    }

    private void InitSelector()
    {
        m_GameSelection = new DynamicMaterial[GameSettings._AvaliableGames.Count];

        for(var i = 0; i < GameSettings._AvaliableGames.Count; i++)
        {
            var selectorPoint = Object.Instantiate(_SelectorPointPrefab, _Selector);
            selectorPoint.transform.localScale = Vector3.one;
            m_GameSelection[i] = selectorPoint.GetComponent<DynamicMaterial>();
        }
    }

    private void SelectGame()
    {
        // Uses list position, not _Id, to pick the dot; IndexOf returns -1 if the game is missing,
        // leaving every dot dimmed.
        var currentGameIndex = GameSettings._AvaliableGames.IndexOf(m_currentGame);

        for (var i = 0; i < m_GameSelection.Length; i++)
        {
            if(currentGameIndex == i)
            {
                m_GameSelection[i].SetBrightness(1f, true);
            }
            else
            {
                m_GameSelection[i].SetBrightness(-1f, true);
            }
        }
    }

    public void Hide()
    {
        _Forward.gameObject.Deactivate();
        _Back.gameObject.Deactivate();
    }

    public void Show()
    {
        _Forward.gameObject.Activate();
        _Back.gameObject.Activate();
    }

    public void NextGame()
    {
        // Looks up the id one above the current; with ids 0, 1, 2 and current 1 it picks 2, and
        // from 2 it finds no 3 and falls back to the last listed game.
        m_currentGame = GameSettings._AvaliableGames.FirstOrDefault(x => x._Id == m_currentGame._Id + 1) ?? GameSettings._AvaliableGames.Last();

        GameModel.Instance._GameState._CurrentGameId = m_currentGame._Id;

        GameModel.Instance.Save();

        AnalyticsHelper.LogEvent("Game", "SwitchGame", m_currentGame._Name);

        ScreenHolder._CurrentScreen = null;
        SceneManager.LoadScene(m_currentGame._Scene);
        ScreenHolder.Instance._Active = true;
    }

    public void PreviousGame()
    {
        // Mirror of NextGame: from current 1 it picks id 0, and a missing id falls back to the
        // first listed game.
        m_currentGame = GameSettings._AvaliableGames.FirstOrDefault(x => x._Id == m_currentGame._Id - 1) ?? GameSettings._AvaliableGames.First();

        GameModel.Instance._GameState._CurrentGameId = m_currentGame._Id;

        GameModel.Instance.Save();

        AnalyticsHelper.LogEvent("Game", "SwitchGame", m_currentGame._Name);

        ScreenHolder._CurrentScreen = null;
        SceneManager.LoadScene(m_currentGame._Scene);
        ScreenHolder.Instance._Active = true;
    }

    private void SetButtons()
    {
        // Back hides at id 0 and forward at the last game's id, so each end of the range shows
        // only one arrow.
        if (m_currentGame._Id == 0)
        {
            _Back.gameObject.Deactivate();
        }
        else
        {
            _Back.gameObject.Activate();
        }

        if (m_currentGame._Id == GameSettings._AvaliableGames.Last()._Id)
        {
            _Forward.gameObject.Deactivate();
        }
        else
        {
            _Forward.gameObject.Activate();
        }
    }

    public static void SwitchGame(int gameId)
    {
        // An id with no matching game does nothing; unlike the arrow buttons, this path also
        // closes all open popups.
        var game = GameSettings._AvaliableGames.FirstOrDefault(x => x._Id == gameId);

        if(game != null)
        {
            GameModel.Instance._GameState._CurrentGameId = game._Id;

            GameModel.Instance.Save();

            AnalyticsHelper.LogEvent("Game", "SwitchGame", game._Name);

            ScreenHolder._CurrentScreen = null;
            SceneManager.LoadScene(game._Scene);
            ScreenHolder.Instance.CloseAllPopups();
            ScreenHolder.Instance._Active = true;
        }
    }
}
