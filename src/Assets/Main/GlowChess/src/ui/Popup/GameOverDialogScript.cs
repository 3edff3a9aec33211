/*
 * Shows the end-of-game popup. It takes a screenshot as the backdrop, shows either the next-stage
 * or the play-again button, and, when a win animator is assigned, starts the win animation and
 * fills in the score and leaderboard rank. Every button handler calls Hide first and then
 * dispatches its signal, so listeners run after the dialog is inactive. FadeStars plays the star
 * animations from the count that ShowDialog last stored, and Hide cuts that sequence short with
 * StopAllCoroutines.
 */
using System.Collections;
using ArabicSupport;
using Assets.Main.Draw_Lines_Extra.Scripts.Utility;
using Assets.Main.TicTacToeGlow.src.app;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Sfs2X.Entities.Data;
using strange.extensions.signal.impl;
using Strange.Examples.Signals.Game.View;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;
using Assets.Main.src.app.components;

namespace Assets.Main.GlowChess.src.ui.Popup
{
	public class GameOverDialogScript : MonoBehaviour
	{
		public Image _Background;
		public Text _TitleText;
		public GameOverButtonScript _GameOverButtonScript;
		public GameObject _OnBoardingPanel;
		public Button _PlayAgainButton;
		public Button _NextStageButton;

		public Signal PLAY_AGAIN_SIGNAL = new Signal();
		public Signal NEXT_STAGE_SIGNAL = new Signal();
		public Signal CLOSE_POPUP_SIGNAL = new Signal();
		public Signal BACK_TO_MENU_SIGNAL = new Signal();

		/// <summary>
		/// Star count cached by ShowDialog for FadeStars; only 1, 2 or 3 plays any star.
		/// </summary>
		private byte starsNumber;
		/// <summary>
		/// Sprite owned by this dialog; RenderBackground destroys the previous one and its texture
		/// before taking a new screenshot, so repeated shows don't pile up textures.
		/// </summary>
		private Sprite m_Screenshot;
		public AudioClip starSoundEffect;
		public Animator WinDialogAnimator;
		public Animator firstStarFading;
		public Animator secondStarFading;
		public Animator thirdStarFading;

		public void ShowDialog(GameOverDialogParams gameOverParams)
		{
			RenderBackground();

			gameObject.Activate();

			// Exactly one of the two buttons is visible after this branch.
			if( gameOverParams._CanGoNextLevel )
			{
				_NextStageButton.gameObject.SetActive( true );

				_PlayAgainButton.gameObject.SetActive( false );
			}
			else
			{
				_NextStageButton.gameObject.SetActive( false );

				_PlayAgainButton.gameObject.SetActive( true );
			}
			
            // With no win animator assigned, the dialog stops here and leaves stars, score and
            // leaderboard info as they were.
            if( WinDialogAnimator == null )
            {
                return;
            }
            
			// The cast to byte wraps values above 255, and any value outside 1..3 makes FadeStars
			// play no star.
			starsNumber = (byte)gameOverParams._Stars;	

            WinDialogAnimator.SetTrigger("Running");
			
			// Clear runs before SetScore, so each show starts the button script from its reset
			// state.
			_GameOverButtonScript.Clear();			
			
            _GameOverButtonScript.SetScore(gameOverParams._Score, gameOverParams._WinScoreReward);

            // When the leaderboard is inactive, the rank move is skipped and the onboarding panel
            // keeps its current state.
            if( GameModel.Instance._GameState._LeaderboardActive )
            {
				_GameOverButtonScript.SetPlayerRankMove(gameOverParams._PlayerAdvanced, GameModel.Instance._LeaderboardState._Player._Rank, GameModel.Instance._LeaderboardState._League);

				if( GameModel.Instance._GameState._TriggerLeaderboardOnBoarding )
				{
					_OnBoardingPanel.gameObject.Activate();
				}
				else
				{
					_OnBoardingPanel.gameObject.Deactivate();
				}
            }
		}

		/// <summary>
		/// Does nothing, and takes no screenshot, when no background image is assigned.
		/// </summary>
		public virtual void RenderBackground()
		{
			if( _Background != null )
			{
				if( m_Screenshot != null )
				{
					Destroy(m_Screenshot.texture);
					Destroy(m_Screenshot);
				}
				_Background.sprite = m_Screenshot = ScreenshotHelper.TakeScreenshot(75, 2, 2);

				// Each call assigns a new material built from the shader looked up by name.
				_Background.material = new Material(Shader.Find("ts/fast/PopUpBg"));
			}
		}

		/// <summary>
		/// SetScore gets oldScore first and score second, the same order ShowDialog uses for score
		/// and win reward.
		/// </summary>
		public void SetLeaderboardInfo(int score, int oldScore, bool playerAdvanced)
		{			
			_GameOverButtonScript.SetScore( oldScore, score );

			if( GameModel.Instance._GameState._LeaderboardActive )
            {
				_GameOverButtonScript.SetPlayerRankMove(playerAdvanced, GameModel.Instance._LeaderboardState._Player._Rank, GameModel.Instance._LeaderboardState._League );

				if( GameModel.Instance._GameState._TriggerLeaderboardOnBoarding )
				{
					_OnBoardingPanel.gameObject.Activate();
				}
				else
				{
					_OnBoardingPanel.gameObject.Deactivate();
				}
            }
		}

		public void NextStageClick()
		{
			Hide();

			NEXT_STAGE_SIGNAL.Dispatch();
		}

		public void PlayAggainClick()
		{
			Hide();
			
			PLAY_AGAIN_SIGNAL.Dispatch();
		}

		public void BackToMenuClick()
		{
			Hide();
			
			BACK_TO_MENU_SIGNAL.Dispatch();
		}

        public void CloseClick()
        {
            Hide();
			
			CLOSE_POPUP_SIGNAL.Dispatch();
        }

		public void UndoClick()
		{			
		}

		/// <summary>
		/// Clears the onboarding flag and saves before the scene reload, so the flag change
		/// persists. The leaderboard screen id is stored as current before loading.
		/// </summary>
		public void ScoreButtonClick()
		{
			AnalyticsHelper.LogEvent("Button - Click", ScreenIds.GlowChess.ChessCampaignScreen + " - Leaderboard", string.Empty);
            
            ScreenHolder._CurrentScreen = ScreenIds.LeaderboardScreen._ScreenId;

			GameModel.Instance._GameState._TriggerLeaderboardOnBoarding = false;

			GameModel.Instance.Save();
			
			SceneManager.LoadScene("GlowChess");
		}

        /// <summary>
        /// Star animators are touched only when WinDialogAnimator is set, so all four must be
        /// assigned together.
        /// </summary>
        public void Hide()
        {
            StopAllCoroutines();

            if( WinDialogAnimator != null )
            {
                WinDialogAnimator.SetBool("Running", false);
                firstStarFading.SetBool("Running", false);
                secondStarFading.SetBool("Running", false);
                thirdStarFading.SetBool("Running", false);
            }
            
            gameObject.Deactivate();
        }

        /// <summary>
        /// With 3 stars, star one starts at 0 s, star two at 0.5 s and star three at 1.0 s, each
        /// with the sound; the final yield waits one more frame.
        /// </summary>
        public IEnumerator FadeStars()
        {
            float delayTimeLength = 0.5f;

            if(starsNumber == 1)
            {
                CommonUtil.PlayOneShotClipAt(starSoundEffect, Vector3.zero);
                firstStarFading.SetTrigger("Running");
            }
            else if(starsNumber == 2)
            {
                CommonUtil.PlayOneShotClipAt(starSoundEffect, Vector3.zero);
                firstStarFading.SetTrigger("Running");
                
                yield return new WaitForSeconds(delayTimeLength);

                CommonUtil.PlayOneShotClipAt(starSoundEffect, Vector3.zero);
                secondStarFading.SetTrigger("Running");
            }
            else if(starsNumber == 3)
            {
                CommonUtil.PlayOneShotClipAt(starSoundEffect, Vector3.zero);
                firstStarFading.SetTrigger("Running");
                
                yield return new WaitForSeconds(delayTimeLength);
                
                CommonUtil.PlayOneShotClipAt(starSoundEffect, Vector3.zero);
                secondStarFading.SetTrigger("Running");
                
                yield return new WaitForSeconds(delayTimeLength);

                CommonUtil.PlayOneShotClipAt(starSoundEffect, Vector3.zero);
                thirdStarFading.SetTrigger("Running");
            }

            yield return 0;   
        }
		
		#region Unity methods

		void Start()
		{
		}
		
		void Update()
		{

		}
		
		#endregion
	}
}
