/*
 * A popup with a single OK button that closes it through ScreenHolder.CloseLastPopup.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.popup
{
	public class NoInternetPopupView : BasePopupScreen
	{
		public Button OkButton;

		protected override void Awake()
		{
			base.Awake();
			this.OkButton.onClick.AddListener(new UnityEngine.Events.UnityAction(YesButtonClick));
		}

		public void YesButtonClick()
		{
			ScreenHolder.Instance.CloseLastPopup();
		}
	}
}
