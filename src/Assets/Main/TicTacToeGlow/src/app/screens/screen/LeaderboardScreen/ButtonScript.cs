/*
 * Adds click listeners to a Button, falling back to the Button on the same GameObject when
 * _MyButton is not assigned.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen
{
	public class ButtonScript : MonoBehaviour
	{
		public Button _MyButton;

		public void AddListener(UnityAction action)
		{
			if (this._MyButton != null)
			{
				this._MyButton.onClick.AddListener(action);
			}
			else
			{
				base.GetComponent<Button>().onClick.AddListener(action);
			}
		}
	}
}
