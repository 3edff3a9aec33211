/*
 * Stores the name the player types into the saved game state and closes the popup. It also mirrors
 * the name to the leaderboard profile when the leaderboard is active. An empty entry leaves the
 * popup open.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
	// Asks for the player's name; the online lobby opens it while the name is empty.
	public class EnterNamePopupView : BasePopupScreen
	{
		public InputField _NameInput;
		public Button _OkButton;

		protected override void Awake()
		{
			base.Awake();
			this._OkButton.onClick.AddListener(new UnityEngine.Events.UnityAction(OkButtonClick));
		}

		public void OkButtonClick()
		{
			// Returning here keeps the popup open until a name is given. Whitespace alone still
			// passes this check.
			if (string.IsNullOrEmpty(_NameInput.text))
			{
				return;
			}

			GameModel.Instance._GameState._PlayerName = _NameInput.text;
			GameModel.Instance.Save();

			// The leaderboard profile is updated and saved separately, and only when the
			// leaderboard is active.
			if (GameModel.Instance._GameState._LeaderboardActive)
			{
				GameModel.Instance._LeaderboardState._Player._Username = _NameInput.text;
				GameModel.Instance.SaveLeaderboard();
			}

			// The panel is refreshed before the popup closes so it shows the new name.
			PlayerAndNavigationPanelScript._Instance.Refresh();
			ScreenHolder.Instance.CloseLastPopup();
		}
	}
}
