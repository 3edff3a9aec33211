/*
 * Top navigation panel that shows the player's name, icon, score and league rank, and routes taps
 * on options, league, back and quit. When ScreenHolder is active, it sends these to ScreenHolder;
 * otherwise it hands them to per-scene handlers. The last instance to run Awake is stored in the
 * static _Instance, and only that instance reacts to scene loads. On each load, it decides whether
 * ScreenHolder and the main panel are active. The panel can slide down to show an options or
 * player tab over a blurred screen capture. Handlers check m_otionsUnRolled so they can roll the
 * panel back before navigating; the roll, hide and show methods do nothing while _ShowPanel is
 * false.
 */
using System;
using System.Linq;
using Assets.Main.Draw_Lines_Extra.Scripts.Game;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Main.TicTacToeGlow.src.app.screens.popup.Options;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI;
using Assets.Main.Common.src.Framework;
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.CanvasScaler;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Assets.External_Assets.Utils;
using Assets.Main.Common.src.MonoBehaviours;

public class PlayerAndNavigationPanelScript : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened panel wins; SceneChangeCallback compares against
    /// it to ignore any other instance.
    /// </summary>
    public static PlayerAndNavigationPanelScript _Instance;

    public bool _ShowPanel = false;
    public GameObject _MainPanel;
    public GameObject _SwipeArea;
    public LeagueRankButtonScript _LeagueInfo;
    public Text _UsernameLabel, _DebugLabel;
    public CountingTextAnimation _ScoreLabel;
    public Button _BackButton;
    public Button _QuitButton;

    public BlurImage _BlurImage;

    public GameObject _RolloutButton;
    public OptionScript _OptionsPanel;
    public PlayerScreenPanelScript _PlayerScreenPanel;
    public GameObject _LeagueOnboarding;

    public Image _PlayerIcon;

    public float _RollingAnimationTime = 0.7f;
    public HueThemeFader _ThemeFader;

    /// <summary>
    /// True while the panel is pulled down showing a tab: set as unrolling starts, cleared by
    /// RollbackOptions only when its tween completes, and cleared at once by Hide.
    /// </summary>
    private bool m_otionsUnRolled = false;

    /// <summary>
    /// Tab last chosen by SetTab; PlayerInfoClick reads it to decide whether a tap switches tabs or
    /// just closes the panel.
    /// </summary>
    private Tab _ActiveTab = global::Tab.Options;
    /// <summary>
    /// Set by Hide and cleared only when Show's back-button tween finishes; RollupClick toggles
    /// between Show and Hide on it.
    /// </summary>
    private bool m_hidden;
private SwipeDetector m_SwipeDetector;
private SwipeDetector m_SwipeDetector2;
/// <summary>
/// Turned off while league onboarding is shown and back on when onboarding is dismissed or through
/// CaptureSwiping.
/// </summary>
private bool m_CaptureSwiping = true;

private void Awake()
{
    _Instance = this;
    m_SwipeDetector = new SwipeDetector();
    m_SwipeDetector2 = new SwipeDetector();

    
}

void Start()
    {
        // Paired with the removal in OnDestroy, so a destroyed panel stops receiving scene-load
        // events.
        SceneManager.sceneLoaded += SceneChangeCallback;
        _DebugLabel.text = "Diffculty group " + GameModel.Instance._GameState.Configuration.DifficultyGroup;
    }

    void OnDestroy()
    {
        SceneManager.sceneLoaded -= SceneChangeCallback;
    }

    public void OptionsClick()
    {
        // With ScreenHolder active, the options popup toggles: it closes if it is the current
        // screen, otherwise it opens; without ScreenHolder, IndependentPopupHandler shows options
        // instead.
        if (ScreenHolder.Instance._Active)
        {
            if (ScreenHolder.Instance.GetCurrentOpenedScreen()._ScreenId == ScreenIds.OptionsPopup._ScreenId)
            {
                ScreenHolder.Instance.CloseLastPopup();
            }
            else
            {
                ScreenHolder.Instance.ShowScreen(ScreenIds.OptionsPopup);
            }
        }
        else
        {
            IndependentPopupHandler._Instance.ShowOptions();
        }
    }

    public void PlayerInfoClick()
    {
        // When the panel is closed, it opens on the player tab. When it is open on options, it
        // rolls back and reopens on the player tab after one roll duration; when it is open on the
        // player tab, the tap only closes it.
        if (!m_otionsUnRolled)
        {
            SetTab(global::Tab.Player);
            UnrollOptions();
        }
        else
        {
            RollbackOptions();

            if (_ActiveTab == global::Tab.Options)
            {
                TimeoutSingleton.Add(_RollingAnimationTime, delegate
                {
                    SetTab(global::Tab.Player);
                    UnrollOptions();
                });
            }
        }
    }

    void SetTab(Tab tab)
    {
        if (tab == global::Tab.Options)
        {
            _OptionsPanel.gameObject.Activate();
            _PlayerScreenPanel.gameObject.Deactivate();
        }
        else
        {
            _OptionsPanel.gameObject.Deactivate();
            _PlayerScreenPanel.gameObject.Activate();

            // The player panel is re-initialized every time its tab is selected, not only the
            // first time.
            _PlayerScreenPanel.Init();
        }

        _ActiveTab = tab;
    }

    void UnrollOptions()
    {
        if (!_ShowPanel)
            return;
        // The screen is captured before the blur object is activated and tweened in alongside the
        // panel slide.
        _BlurImage.CaptureScreen();
        _BlurImage.gameObject.Activate();

        m_otionsUnRolled = true;

        {
            // The panel slides to local y -446 (-260 - 186) while the blur fades in over the same
            // _RollingAnimationTime.
            DOTween.Sequence().Append(_MainPanel.transform.DOLocalMoveY(-260f - 186f, _RollingAnimationTime)).Join(_BlurImage.ShowTween(_RollingAnimationTime)).Play();
        }
    }

    public void RollbackOptions()
    {
        if (!_ShowPanel)
            return;
        // The flag and blur object are reset only in the completion callback, so m_otionsUnRolled
        // stays true for the whole roll-back.
        DOTween.Sequence().Append(_MainPanel.transform.DOLocalMoveY(0f, _RollingAnimationTime)).Join(_BlurImage.HideTween(_RollingAnimationTime)).AppendCallback(delegate
        {
            _BlurImage.gameObject.Deactivate();
            m_otionsUnRolled = false;
        }).Play();
    }

    public void Hide()
    {
        if (!_ShowPanel)
            return;
            
        // Hide moves the panel to local y 85 and the back button to -85; Show moves both back to
        // 0.
        _MainPanel.transform.DOLocalMoveY(85f, _RollingAnimationTime);
        _BackButton.transform.DOLocalMoveY(-85f, _RollingAnimationTime);

        if (_BlurImage.gameObject.activeSelf)
        {
            _BlurImage.HideTween(_RollingAnimationTime).OnComplete(delegate
            {
                _BlurImage.gameObject.Deactivate();
            });
        }
        // Unlike RollbackOptions, Hide clears the unrolled flag immediately instead of waiting for
        // the tweens.
        m_otionsUnRolled = false;
        m_hidden = true;
    }

    public void Show()
    {
        if (!_ShowPanel)
            return;
        // Show does nothing while the options are unrolled, which leaves m_hidden unchanged.
        if(!m_otionsUnRolled)
        {
            Log.Debug("Show");
            _MainPanel.transform.DOLocalMoveY(0 , _RollingAnimationTime);
            _BackButton.transform.DOLocalMoveY(0, _RollingAnimationTime).OnComplete(delegate
            {
                m_hidden = false;
            });

        }
    }

    public void RollupClick()
    {
        if (m_hidden)
            Show();
        else
            Hide();
    }

    public void LeagueClickClick()
    {
        if (ScreenHolder.Instance._Active)
        {
            if (m_otionsUnRolled)
            {
                RollbackOptions();
            }

            // Opening the league screen also dismisses the onboarding overlay and clears its
            // trigger in the game state.
            if(_LeagueOnboarding.gameObject.activeSelf)
                DisableLeagueOnboarding();

            var active = ScreenHolder.Instance._CurrentScreenItem;

            // Nothing happens if the leaderboard is already the current screen.
            if (active != ScreenIds.LeaderboardScreen)
            {
                ScreenHolder.Instance.CloseAllPopups();

                // For a grid screen, the leaderboard's return target is the grid itself while a
                // game is in progress; otherwise it is the grid's back screen.
                if (active._ScreenId.Contains("Grid"))
                {
                    BaseGridView gridView = active._Screen.GetComponent<BaseGridView>();

                    ScreenHolder.Instance.FadeScreen(ScreenIds.LeaderboardScreen, new object[]
                    {
                        gridView._GameInProgress ? active : gridView.GetBackScreen(),
                        true
                    });
                    return;
                }

                ScreenHolder.Instance.FadeScreen(ScreenIds.LeaderboardScreen, new object[]
                {
                    active,
                    true
                });
            }
        }
        else
        {
            // Without ScreenHolder, this loads the current game's scene, reactivates ScreenHolder
            // and fades to the leaderboard with the game's base screen as its argument. First
            // throws if no game matches the current id.
            var definition = GameSettings._AvaliableGames.First(x => x._Id == GameModel.Instance._GameState._CurrentGameId);
            SceneManager.LoadScene(definition._Scene);
            ScreenHolder.Instance._Active = true;
            ScreenHolder.Instance.FadeScreen(ScreenIds.LeaderboardScreen, new object[]
            {
                definition._BaseScreen,

            });
        }
    }

    public void BackButtonClick()
    {
        if (m_otionsUnRolled)
        {
            RollbackOptions();
        }
        else
        {
            if (ScreenHolder.Instance._Active)
            {
                // If the current screen has no ScreenView, the null component makes Back throw;
                // the catch then closes all popups and fades to the main menu.
                try
                {
                    ScreenHolder.Instance.GetCurrentOpenedScreen()._Screen.GetComponent<ScreenView>().Back();
                }
                catch (Exception)
                {
                    ScreenHolder.Instance.CloseAllPopups();
                    ScreenHolder.Instance.FadeScreen(ScreenIds.MainMenuScreen);
                }
            }
            else
            {
                // Outside ScreenHolder, back is forwarded to the EscapeEvent on the object tagged
                // SceneRoot, but only when both exist.
                var scene = GameObject.FindGameObjectWithTag("SceneRoot");

                if (scene != null && scene.GetComponent<EscapeEvent>() != null)
                {
                    scene.GetComponent<EscapeEvent>().OnEscapeClick();
                }
            }
        }
    }

    public void QuitButtonClick()
    {
        // The exit popup opens only after one roll duration has passed, once the panel has moved
        // back.
        if (m_otionsUnRolled)
        {
            RollbackOptions();

            TimeoutSingleton.Add(_RollingAnimationTime, delegate
            {
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.ShowScreen(ScreenIds.ExitGamePopup);
            });
        }
        else
        {
            // With SuperlinesEnabled, the promo variant of the exit popup opens, with argument 1.
            if (GameModel.Instance._GameState.Configuration.SuperlinesEnabled)
            {
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.ShowScreen(ScreenIds.ExitGamePopupPromo, 1);
            }
            else
            {
                ScreenHolder.Instance.CloseAllPopups();
                ScreenHolder.Instance.ShowScreen(ScreenIds.ExitGamePopup);
            }
        }
    }

    void OnEnable()
    {
        // Score text is written directly on enable; later changes go through AnimateScore or
        // AddScore.
        _ScoreLabel.text = GameModel.Instance._GameState.Experience.ToString();
        _UsernameLabel.text = GameModel.Instance._GameState._PlayerName;
        _PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon();
        // The rank is set without animation on enable, whereas Refresh and RefreshScore use the
        // default.
        _LeagueInfo.SetActive(GameModel.Instance._GameState._LeaderboardActive, animateRank: false);
    }

    public void Refresh()
    {
        _UsernameLabel.text = GameModel.Instance._GameState._PlayerName;
        _PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon();
        _LeagueInfo.SetActive(GameModel.Instance._GameState._LeaderboardActive);

        // Onboarding appears only when the leaderboard is active, the game state requests it and
        // the panel is enabled.
        if (GameModel.Instance._GameState._LeaderboardActive && GameModel.Instance._GameState._TriggerLeaderboardOnBoarding && _ShowPanel)
            TriggerLeagueOnboarding();
    }

    public void RefreshScore()
    {
        _LeagueInfo.SetActive(GameModel.Instance._GameState._LeaderboardActive);
    }

    public void AnimateScore(int score)
    {
        _ScoreLabel.SetNewCount(score);
    }

    public void AddScore(int score)
    {
        _ScoreLabel.AddCount(score, false);
    }

    public void Callback(ScreenItem item)
    {
        // Quit replaces back only in a SelectGame scene, on GameHubScreen, with no popups open.
        QuitButton(ShowQuitButton && 
            new []{ScreenIds.GameHubScreen._ScreenId}.Contains(item._ScreenId) &&
                   !ScreenHolder.Instance._OpenedPopups.Any());
        Refresh();
    }


    public void SceneChangeCallback(Scene scene, LoadSceneMode mode)
    {
        // Only the current static instance acts, so an older panel still subscribed to sceneLoaded
        // returns immediately.
        if (this != _Instance)
        {
            return;
        }

        // Quit shows only when the active scene name contains "SelectGame" and the loaded scene is
        // one of the three listed names.
        QuitButton(ShowQuitButton && new[] {"Main", "MainScene", "SelectGameScene"}.Contains(scene.name));

        var backgroundMode = scene.name.Equals("SelectGameScene");
        
        // First throws if the current game id has no matching definition.
        var definition = GameSettings._AvaliableGames.First(x => x._Id == GameModel.Instance._GameState._CurrentGameId);

        // Branch order matters. SelectGameScene always enables ScreenHolder and the panel.
        // Otherwise, a game without _UseScreenHolder disables both. Game and Missions disable
        // ScreenHolder but keep the panel, and any other scene enables both.
        if (backgroundMode)
        {
            ScreenHolder.Instance.gameObject.Activate();
            ScreenHolder.Instance._Active = true;
            _MainPanel.Activate();
        }
        else if (!definition._UseScreenHolder)
        {
            ScreenHolder.Instance.gameObject.Deactivate();
            ScreenHolder.Instance._Active = false;

            _MainPanel.Deactivate();
        }

        else if (scene.name.Equals("Game") || scene.name.Equals("Missions"))
        {
            ScreenHolder.Instance.gameObject.Deactivate();
            ScreenHolder.Instance._Active = false;

            _MainPanel.Activate();
        }
        else
        {
            ScreenHolder.Instance.gameObject.Activate();
            ScreenHolder.Instance._Active = true;
            _MainPanel.Activate();
        }

        CheckBanner();
    }

    void CheckBanner()
    {
        // With a visible banner, the canvas bottom shifts up by the banner's pixel height;
        // otherwise the shift is reset to 0.
        if (CanvasScalerCustom.Instance != null)
        {
            if (AdsHelper.Instance.Banner.IsVisible())
            {
                Log.Debug("Canvas shift on reload " + CanvasScalerCustom.Instance.name + AdsHelper.Instance.Banner.GetHeightInPixels() + " screen " +
                    Screen.height);
                ScreenSizeHelper.SetCanvasShiftBottomInPx(AdsHelper.Instance.Banner.GetHeightInPixels());
            }
            else
            {
                ScreenSizeHelper.SetCanvasShiftBottom(0);
            }
        }

    }

    void QuitButton(bool show, float delay = 0)
    {
        // Back and quit are mutually exclusive: after each call exactly one of the two buttons is
        // active.
        if(show)
        {
            _BackButton.gameObject.Deactivate();
            _QuitButton.gameObject.Activate();
        }
        else
        {
            _BackButton.gameObject.Activate();
            _QuitButton.gameObject.Deactivate();
        }
    }

    void TriggerLeagueOnboarding()
    {
        m_CaptureSwiping = false;
        _LeagueOnboarding.gameObject.Activate();
    }

    void DisableLeagueOnboarding()
    {
        m_CaptureSwiping = true;
        _LeagueOnboarding.gameObject.Deactivate();
        GameModel.Instance._GameState._TriggerLeaderboardOnBoarding = false;
    }

    public void CaptureSwiping(bool on)
    {
        m_CaptureSwiping = on;
    }
    
    void Update () {
	    
	}

    /// <summary>
    /// True when the active scene's name contains "SelectGame", e.g. "SelectGameScene".
    /// </summary>
    bool ShowQuitButton => SceneManager.GetActiveScene().name.Contains("SelectGame");
}
