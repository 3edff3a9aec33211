/*
 * Controls the options panel toggles for notifications, music, sound and ads. Each toggle reads
 * and flips a flag on GameModel.Instance._GameState, saves the model, and redraws its
 * ToggleButtonBezec. The ads toggle mirrors Purchaser's ads-free state and starts the remove-ads
 * purchase. Load, OnEnable and the resume callback only redraw state with false as the second
 * SetState argument, while clicks pass true. ExitButton gets no listener here; OptionsPopupView
 * wires it.
 */
using System;
using Assets.External_Assets.Utils;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup.Options
{
	public class OptionScript : MonoBehaviour
	{
		public Button NotifButton;
		public Button MusicButton;
		public Button SoundButton;
		public Button AdsButton;
		public Button ExitButton;

		protected void Awake()
		{
			NotifButton.onClick.AddListener(NotifButtonClick);
			MusicButton.onClick.AddListener(MusicButtonClick);
			SoundButton.onClick.AddListener(SoundButtonClick);
			AdsButton.onClick.AddListener(AdsButtonClick);

		}

		/// <summary>
		/// The ads toggle is on while ads are still active, meaning not ads-free, so it is
		/// refreshed every time the panel is enabled.
		/// </summary>
		void OnEnable()
		{
			AdsButton.GetComponent<ToggleButtonBezec>().SetState(!Assets.External_Assets.Utils.Purchaser.Instance.IsAdsFree(), false);
		}

		/// <summary>
		/// When the app resumes (pause is false), the ads toggle reads the ads-free state again,
		/// because a purchase may have finished while the app was paused.
		/// </summary>
		void OnApplicationPause(bool pause)
		{
			if(!pause)
                AdsButton.GetComponent<ToggleButtonBezec>().SetState(!Assets.External_Assets.Utils.Purchaser.Instance.IsAdsFree(), false);
		}

		void NotifButtonClick()
		{

			// The flag is flipped and saved before the toggle is redrawn, so the toggle always
			// shows the stored value.
			GameModel.Instance._GameState.IsNotificationsEnabled = !GameModel.Instance._GameState.IsNotificationsEnabled;
			GameModel.Instance.Save();
			NotifButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsNotificationsEnabled, true);
			AnalyticsHelper.LogEvent("Button - Click", "Options - Notifications", string.Empty);
		}

		/// <summary>
		/// Does nothing once the game is ads-free. Otherwise it turns the toggle off and, 0.5
		/// seconds later, starts the remove-ads purchase. The toggle shows the real state again on
		/// the next OnEnable, resume or Load.
		/// </summary>
		void AdsButtonClick()
		{
            if (!Purchaser.Instance.IsAdsFree())
			{
				AdsButton.GetComponent<ToggleButtonBezec>().SetState(false, true);
				TimeoutSingleton.Add(0.5f, delegate
				{
                    Purchaser.Instance.BuyProductID(Purchaser.kProductIDRemoveAds);
				}, 0);
			}
		}

		void SoundButtonClick()
		{
			GameModel.Instance._GameState.IsSoundEnabled = !GameModel.Instance._GameState.IsSoundEnabled;
			// The mute argument is the opposite of the enabled flag: enabling sound unmutes sound
			// effects.
			SoundManager.MuteSFX(!GameModel.Instance._GameState.IsSoundEnabled);
			GameModel.Instance.Save();
			SoundButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsSoundEnabled, true);
			AnalyticsHelper.LogEvent("Button - Click", "Options - Sound", string.Empty);
		}

		void MusicButtonClick()
		{
			GameModel.Instance._GameState.IsMusicEnabled = !GameModel.Instance._GameState.IsMusicEnabled;
			SoundManager.MuteMusic(!GameModel.Instance._GameState.IsMusicEnabled);
			GameModel.Instance.Save();
			MusicButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsMusicEnabled, true);
			AnalyticsHelper.LogEvent("Button - Click", "Options - Music", string.Empty);
		}

		public void ClearProgressClick()
		{
			GameModel.Instance.ClearProgress();
			GameModel.Instance.Save();
			AnalyticsHelper.LogEvent("Button - Click", "Options - Clear Progress", string.Empty);
		}

		public void PlayerProfileClick()
		{
			ScreenHolder.Instance.ShowScreen(ScreenIds.PlayerScreenPopup, Array.Empty<object>());
		}

		public void HelpClick()
		{
			ScreenHolder.Instance.ShowScreen(ScreenIds.HelpTurotialPopup, Array.Empty<object>());
		}

		/// <summary>
		/// Only reads state into the four toggles and changes nothing, so it is safe to call on
		/// every show.
		/// </summary>
		public void Load()
		{
			NotifButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsNotificationsEnabled, false);
			SoundButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsSoundEnabled, false);
			MusicButton.GetComponent<ToggleButtonBezec>().SetState(GameModel.Instance._GameState.IsMusicEnabled, false);
			AdsButton.GetComponent<ToggleButtonBezec>().SetState(!Assets.External_Assets.Utils.Purchaser.Instance.IsAdsFree(), false);
		}
	}
}
