/*
 * The options popup screen: it hosts an OptionScript and adds exit and clear-progress buttons.
 * OnEnable and Init both call OptionScript.Load, so the toggles show the saved state whether the
 * popup is enabled or opened through ScreenHolder. Back closes the popup through ScreenHolder
 * while ScreenHolder is active; otherwise it destroys its own GameObject.
 */
using System;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup.Options;
using Assets.Scripts.UI;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
	public class OptionsPopupView : Assets.NordeDor.Unity.Framework.Screen.engine.Base.BasePopupScreen
	{
		public OptionScript _OptionsScript;

		public Button _ClearProgressButton;

		public int _type;

		protected override void Awake()
		{
			base.Awake();
			// ExitButton belongs to OptionScript but is wired here, so exiting opens ExitGamePopup
			// on top of the options.
			this._OptionsScript.ExitButton.onClick.AddListener(new UnityAction(ExitButtonClick));
			this._ClearProgressButton.onClick.AddListener(new UnityAction(ClearProgressClick));
		}

		/// <summary>
		/// When ScreenHolder is not active, CloseLastPopup is not used, and the popup removes
		/// itself by destroying its GameObject.
		/// </summary>
		public override void Back()
		{
			if (ScreenHolder.Instance._Active)
			{
				Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
				return;
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}

		private void CloseButtonClick()
		{
			Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
			AnalyticsHelper.LogEvent("Button - Click", "Options - CloseOptions", string.Empty);
		}

		private void ExitButtonClick()
		{
			Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen(ScreenIds.ExitGamePopup, Array.Empty<object>());
			AnalyticsHelper.LogEvent("Button - Click", "Options - Exit", string.Empty);
		}

		/// <summary>
		/// Clears progress and saves right away, with no confirmation step.
		/// </summary>
		private void ClearProgressClick()
		{
			GameModel.Instance.ClearProgress();
			GameModel.Instance.Save();
			AnalyticsHelper.LogEvent("Button - Click", "Options - Clear Progress", string.Empty);
		}

		private void OnEnable()
		{
			this._OptionsScript.Load();
		}

		public override void Init(object[] initParams)
		{
			this._OptionsScript.Load();
		}
	}
}
