/*
 * Runs one chess match in a Unity scene: it builds the board from the level setup stored in
 * GameModel, handles the onboarding tutorial and the timer, and responds to the game-over dialog's
 * buttons. When the board manager reports game over, ShowGameOverDialog pauses play and scores the
 * result. On a win it also awards experience, updates statistics and campaign progress, and saves.
 * ProcessNextLevel records the next campaign level in _NextLevel, which NextStage then writes back
 * into GameModel before LoadLevel reads it again. SwitchTo2DScreen and SwitchTo3DScreen swap which
 * board the manager drives, keeping _ScreenMode and the piece pool's mode in step.
 */
using System;
using System.Linq;
using Assets.Main.Common.src.GameModels;
using Assets.Main.GlowChess.src.game;
using Assets.Main.GlowChess.src.game.AI;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.GlowChess.src.ui.Popup;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens;
using Assets.Main.TicTacToeGlow.src.app.screens.screen;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Assets.Main.GlowChess.src.ui
{
    public class ChessGameScene : MonoBehaviour
    {
        public Text _TurnText;
        public BoardManager _BoardManager;
        public GlowChessBoard2D _Chessboard2D;
        public GlowChessBoard3D _ChessBoard3D;
        public GameOverDialogScript _GameOverDialog;
        public TimerScript _Timer;
        public Camera _3DCam;
        public OnBoardingTurotialScript _OnboardingTutorial;
        public ChessGameLevelSetup _NextLevel;

        public ScreenMode _ScreenMode;

        // Use this for initialization
        void Start()
        {
            // The pool mode is forced to 2D here whatever _ScreenMode holds, and this happens
            // before LoadLevel creates pieces.
            ChessPiecePoolScript._Instance._ScreenMode = ScreenMode.TwoD;
            LoadLevel();

            _BoardManager.GAME_OVER_LISTENER.AddListener(point => ShowGameOverDialog(point));
            _GameOverDialog.PLAY_AGAIN_SIGNAL.AddListener(PlayAgain);
            _GameOverDialog.NEXT_STAGE_SIGNAL.AddListener(NextStage);
            _GameOverDialog.BACK_TO_MENU_SIGNAL.AddListener(Back);
            _GameOverDialog.CLOSE_POPUP_SIGNAL.AddListener(CloseGameOverDialog);
            // When the tutorial runs, the timer is not started here; it starts only from the
            // tutorial's finished signal.
            if (GameModel.Instance._GameState._GlowChessState._TriggerOnBoardingTutorial)
            {
                TriggerOnBoarding();
            }
            else
            {
                _Timer.StartTimer();
            }
        }

        private void LoadLevel()
        {
            // The board dimensions are truncated to int and passed to Init as (y, x). An AI
            // opponent is created only when _AiPlay is true; otherwise null is passed.
            var x = (int)GameModel.Instance._GameState._GlowChessState._GameLevelSetup._LevelDefinition._BoardDimension.x;
            var y = (int)GameModel.Instance._GameState._GlowChessState._GameLevelSetup._LevelDefinition._BoardDimension.y;

            _BoardManager.Init(y, x, _ScreenMode == ScreenMode.TwoD ? (IGlowChessBoard)_Chessboard2D : _ChessBoard3D, !GameModel.Instance._GameState._GlowChessState._GameLevelSetup._AiPlay ? null : new ChessAi(), GameModel.Instance._GameState._GlowChessState._GameLevelSetup._LevelDefinition._BoardFigureSetup._PlayerPiecesSetup, GameModel.Instance._GameState._GlowChessState._GameLevelSetup._LevelDefinition._BoardFigureSetup._OponentPiecesSetup);
        }

	    /// <summary>
	    /// Pauses the board until the tutorial's finished signal resumes it, starts the timer and
	    /// restores the 3D camera. Each call adds one more listener to that signal.
	    /// </summary>
	    public void TriggerOnBoarding()
	    {
		    if (_ScreenMode == ScreenMode.ThreeD)
		    {
			    _3DCam.gameObject.Deactivate();
		    }

		    _BoardManager.Pause();
		    _OnboardingTutorial.gameObject.Activate();
		    _OnboardingTutorial.FINISHED_TUTORIAL_SIGNAL.AddListener(() =>
		    {
			    _BoardManager.Resume();
			    _Timer.StartTimer();
			    if (_ScreenMode == ScreenMode.ThreeD)
			    {
				    _3DCam.gameObject.Activate();
			    }
				
		    });
	    }

	    /// <summary>
	    /// The board is cleared before the GlowChess scene is reloaded.
	    /// </summary>
	    public void Back()
        {
	        _BoardManager.Clear();
	        SceneManager.LoadScene("GlowChess");
        }

        /// <summary>
        /// Restarts the current level on the already initialised board, so LoadLevel is not called
        /// again and the level setup stays unchanged.
        /// </summary>
        public void PlayAgain()
        {
            _BoardManager.Restart();
            _Timer.StartTimer();
            if (_ScreenMode == ScreenMode.ThreeD)
            {
                _3DCam.gameObject.Activate();
            }
        }

        /// <summary>
        /// Loads _NextLevel, which ProcessNextLevel sets after a campaign win that has a following
        /// level. If no such level was found, _NextLevel keeps its earlier value. Clear runs before
        /// LoadLevel so that the old pieces are removed. Resume undoes the Pause from
        /// ShowGameOverDialog.
        /// </summary>
        public void NextStage()
        {
            _BoardManager.Clear();
            GameModel.Instance._GameState._GlowChessState._GameLevelSetup = _NextLevel;
            LoadLevel();
            _GameOverDialog.Hide();
            _Timer.StartTimer();
            if (_ScreenMode == ScreenMode.ThreeD)
            {
                _3DCam.gameObject.Activate();
            }
            _BoardManager.Resume();
        }

        public void ShowGameOverDialog(GameOverDialogParams dialogParams)
        {
            _BoardManager.Pause();
            _Timer.StopTimer();
            if (_ScreenMode == ScreenMode.ThreeD)
            {
                _3DCam.gameObject.Deactivate();
            }

            // The score is read before the win reward is added below, so the dialog shows the
            // experience from before this match.
            dialogParams._Score = GameModel.Instance._GameState.Experience;

            if (dialogParams._PlayerWin)
            {
                //star stuff
                var boardDimX = (int)GameModel.Instance._GameState._GlowChessState._GameLevelSetup._LevelDefinition._BoardDimension.x;
                var boardDimY = (int)GameModel.Instance._GameState._GlowChessState._GameLevelSetup._LevelDefinition._BoardDimension.y;
                // Star rating example on an 8x8 board: 3 stars for at most 128 moves in under 5
                // minutes. 2 stars for at most 192 moves in under 10 minutes. Otherwise 1 star.
                if (dialogParams._PlayerMoves <= (boardDimY * boardDimX * 2) && (_Timer.TimeElapsed().TotalMinutes < 5))
                {
                    dialogParams._Stars = 3;
                }
                else if (dialogParams._PlayerMoves <= (boardDimY * boardDimX * 3) && (_Timer.TimeElapsed().TotalMinutes < 10))
                {
                    dialogParams._Stars = 2;
                }
                else
                {
                    dialogParams._Stars = 1;
                }

                GameModel.Instance._GameState.Experience += dialogParams._WinScoreReward;
                dialogParams._PlayerAdvanced = LeaderboardHelper.ProcessLeadearboard();
                //process level completion and next level
                var selectedLevel = GameModel.Instance._GameState._GlowChessState._GameLevelSetup;
                // A mission ID of -1 marks a custom game. It counts as a custom win and cannot
                // advance to a next level. Any other value is looked up among the mission stats; a
                // missing mission leaves ProcessNextLevel with nothing to do.
                if (selectedLevel._Mission != -1)
                {
                    var mission =
                        GameModel.Instance._GameState._GlowChessState._MissionStats.FirstOrDefault(x => x._ID == selectedLevel._Mission);
                    ProcessNextLevel(dialogParams, mission, selectedLevel);
                    GameModel.Instance._GameState._Statistics._CampainSinglePlayerWins++;
                }
                else
                {
                    GameModel.Instance._GameState._Statistics._CustomSingleplayerWins++;
                    dialogParams._CanGoNextLevel = false;
                }

                //achievements
                GameModel.Instance._GameState._Statistics._PlayerWinStreak += 1;
                GameModel.Instance._GameState._Statistics._GlowChessWins++;
                PopupHelper.ProcessAchievements();

				//Save everything
				GameModel.Instance.Save();
            }
            else
            {
                GameModel.Instance._GameState._Statistics._PlayerWinStreak = 0; ;
            }

            _GameOverDialog.ShowDialog(dialogParams);
        }

        /// <summary>
        /// Marks the played level completed and keeps its best star count. It then prepares the
        /// next level: level ID + 1 in the same mission if that exists, otherwise the first level
        /// of mission ID + 1, which is also unlocked. Example: finishing level 5 of mission 2 with
        /// no level 6 selects the first level of mission 3. If neither exists, _NextLevel is left
        /// as it was.
        /// </summary>
        void ProcessNextLevel(GameOverDialogParams dialogParams, Mission mission, ChessGameLevelSetup selectedLevel)
        {
            if (mission != null)
            {
                var completedLevel = mission._Levels.FirstOrDefault(x => x.ID == selectedLevel._LevelDefinition._LevelId);
                if (completedLevel != null)
                {
                    completedLevel._Completed = true;
                    if (dialogParams._Stars > completedLevel._Stars)
                    {
                        completedLevel._Stars = dialogParams._Stars;
                    }
                    var nextLevel = mission._Levels.FirstOrDefault(x => x.ID == selectedLevel._LevelDefinition._LevelId + 1);
                    if (nextLevel == null)
                    {
                        var nextMission =
                            GameModel.Instance._GameState._GlowChessState._MissionStats.FirstOrDefault(x => x._ID == selectedLevel._Mission + 1);
                        if (nextMission != null && nextMission._Levels.FirstOrDefault() != null)
                        {
                            // The level definition comes from GameSettings, matched by mission ID.
                            // LINQ First throws InvalidOperationException if no mission entry
                            // matches.
                            _NextLevel = new ChessGameLevelSetup
                            {
                                _AiPlay = selectedLevel._AiPlay,
                                _Mission = nextMission._ID,
                                _LevelDefinition =
                                    GameSettings._ChessLevelMissionDefinitions.First(x => x.Key._ID == nextMission._ID).Value.First()
                            };
                            nextMission._Levels.First()._IsLocked = false;
                            nextMission._IsLocked = false;
                        }

                    }
                    else
                    {
                        // Here both the mission entry and the level ID + 1 definition must exist
                        // in GameSettings, or First throws.
                        _NextLevel = new ChessGameLevelSetup
                        {
                            _AiPlay = selectedLevel._AiPlay,
                            _Mission = selectedLevel._Mission,
                            _LevelDefinition =
                                GameSettings._ChessLevelMissionDefinitions.First(x => x.Key._ID == selectedLevel._Mission).Value
                                    .First(x => x._LevelId == nextLevel.ID)
                        };
                        nextLevel._IsLocked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Only the board is resumed. The timer stays stopped and the 3D camera stays deactivated.
        /// </summary>
        public void CloseGameOverDialog()
        {
            _BoardManager.Resume();
        }

        public void SwitchTo2DScreen(bool change)
        {
            // Acts only when change is false; a true argument does nothing.
            if (!change)
            {
                Debug.Log("2d screen on");
                _3DCam.gameObject.Deactivate();
                _ChessBoard3D.gameObject.Deactivate();
                ChessPiecePoolScript._Instance._ScreenMode = ScreenMode.TwoD;
                _ScreenMode = ScreenMode.TwoD;
                // The manager is pointed at the 2D board before the 2D content and top canvas are
                // shown again.
                _BoardManager.SwitchBoard(_Chessboard2D);
                _Chessboard2D.gridCellContentParent.gameObject.Activate();
                _Chessboard2D._TopCanvas.gameObject.Activate();
            }
        }

        public void SwitchTo3DScreen(bool change)
        {
            // Acts only when change is false. The 2D content is hidden, and the pool and manager
            // are switched to the 3D board.
            if (!change)
            {
                Debug.Log("3d screen on");
                _3DCam.gameObject.Activate();
                _Chessboard2D.gridCellContentParent.gameObject.Deactivate();
                _Chessboard2D._TopCanvas.gameObject.Deactivate();
                ChessPiecePoolScript._Instance._ScreenMode = ScreenMode.ThreeD;
                _ScreenMode = ScreenMode.ThreeD;
                _BoardManager.SwitchBoard(_ChessBoard3D);
                _ChessBoard3D._GamePlane.gameObject.Activate();
            }
        }

        // Update is called once per frame
        void Update()
        {
            // The turn label is refreshed from the board manager every frame.
            _TurnText.text = _BoardManager._IsPlayerTurn ? "Player" : "Oponent";

            // Escape skips the tutorial while it is active; otherwise it leaves the match through
            // Back.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (_OnboardingTutorial.gameObject.activeSelf)
                {
                    _OnboardingTutorial.Skip();
                }
                else
                {
                    Back();
                }
            }
        }
    }
}
