/*
 * Moves a copy of the player's leaderboard row so it tracks a target row. SetObjectToFollow copies
 * the target's data and either snaps to it at once or tweens there with a small overshoot. After
 * that, Update keeps the copy on the target's x and y every frame. m_folow is false during the
 * tween, so Update does not fight the animation.
 */
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen
{
	public class FollowingComponentScript : MonoBehaviour
	{
		public GameObject _ObjectToFollow;

		public PlayerRowClickableScript _PlayerRow;

		public Image _Background;

		public GameObject _Component;

		/// <summary>
		/// While true and a target is set, Update pins this object to the target.
		/// </summary>
		private bool m_folow;

		/// <summary>
		/// Set in Start; the first animated move after it runs without the overshoot.
		/// </summary>
		private bool m_firstLoad;
		public FollowingComponentScript()
		{
		}

		private void Start()
		{
			// Sets the background to half transparency.
			Color color = this._Background.color;
			color.a = 0.5f;
			this._Background.color = color;
			this._PlayerRow.SetPlayerRow();
			this.m_firstLoad = true;
		}

		public void Hide()
		{
			this._PlayerRow.gameObject.Deactivate();
		}

		public void Show()
		{
			this._PlayerRow.gameObject.Activate();
		}

		public void SetObjectToFollow(PlayerScoreRowScript objectToFollow, LeaderboardMove move, bool animate)
		{
			this._PlayerRow.gameObject.Activate();
			// The ids are compared before Copy overwrites them, so a row already showing the same
			// entry is not animated again.
			bool followsItself = this._PlayerRow._Id == objectToFollow._Id;
			this._PlayerRow.Copy(objectToFollow);
			this.SetupAdvance(this._PlayerRow);
			if (move != LeaderboardMove.Stay && animate != false && !followsItself)
			{
				// Moving up gives -13, so the first tween ends 13 units above the target and the
				// 0.3 s tween brings it back down; moving down overshoots below instead.
				int bounc = (move != LeaderboardMove.Up) ? 13 : -13;
				if (this.m_firstLoad)
				{
					bounc = 0;
					this.m_firstLoad = false;
				}
				base.transform.DOMoveY(objectToFollow.gameObject.transform.position.y - (float)bounc, 1.5f, false).OnStart(delegate
				{
					// Following stops while the tween runs.
					this.m_folow = false;
				}).OnComplete(delegate
				{
					base.transform.DOMoveY(base.transform.position.y + (float)bounc, 0.3f, false).OnComplete(delegate
					{
						// Following starts only after the settle tween ends, so the Update snap
						// does not cut the overshoot short.
						this._ObjectToFollow = objectToFollow.gameObject;
						this.m_folow = true;
					});
					objectToFollow.gameObject.SetActive(true);
				});
			}
			else
			{
				// Without animation the copy snaps to the target and calls Hide on the target row.
				this._ObjectToFollow = objectToFollow.gameObject;
				this.m_folow = true;
				objectToFollow.gameObject.SetActive(true);
				objectToFollow.Hide();
			}
		}

		/// <summary>
		/// Rows with id below 3 show the advance image and shift the row's texts and images to make
		/// room. Checking activeSelf means each shift runs only when the state changes, and the two
		/// branches are exact inverses. With an image 40 units wide, the username box shrinks by 35
		/// and grows back by 35.
		/// </summary>
		private void SetupAdvance(PlayerRowClickableScript row)
		{
			if (row._Id < 3 && !row._AdvanceImage.gameObject.activeSelf)
			{
				row._AdvanceImage.gameObject.SetActive(true);
				float x = row._AdvanceImage.rectTransform.sizeDelta.x;
				row._PlayerUsernameText.rectTransform.sizeDelta = new Vector2(row._PlayerUsernameText.rectTransform.sizeDelta.x - x + 5f, row._PlayerUsernameText.rectTransform.sizeDelta.y);
				row._PlayerRankText.rectTransform.position = new Vector3(row._PlayerRankText.rectTransform.position.x - 2f, row._PlayerRankText.rectTransform.position.y);
				row._PlayerUsernameText.rectTransform.position = new Vector3(row._PlayerUsernameText.rectTransform.position.x + 20f, row._PlayerUsernameText.rectTransform.position.y);
				row._CupImage.rectTransform.position = new Vector3(row._CupImage.rectTransform.position.x + 10f, row._CupImage.rectTransform.position.y);
				row._PlayerScoreText.rectTransform.position = new Vector3(row._PlayerScoreText.rectTransform.position.x + 5f, row._PlayerScoreText.rectTransform.position.y);
				row._MoveImmage.rectTransform.position = new Vector3(row._MoveImmage.rectTransform.position.x + 2.5f, row._MoveImmage.rectTransform.position.y);
			}
			else if (row._Id >= 3 && row._AdvanceImage.gameObject.activeSelf)
			{
				row._AdvanceImage.gameObject.SetActive(false);
				float x2 = row._AdvanceImage.rectTransform.sizeDelta.x;
				row._PlayerUsernameText.rectTransform.sizeDelta = new Vector2(row._PlayerUsernameText.rectTransform.sizeDelta.x + x2 - 5f, row._PlayerUsernameText.rectTransform.sizeDelta.y);
				row._PlayerRankText.rectTransform.position = new Vector3(row._PlayerRankText.rectTransform.position.x + 2f, row._PlayerRankText.rectTransform.position.y);
				row._PlayerUsernameText.rectTransform.position = new Vector3(row._PlayerUsernameText.rectTransform.position.x - 20f, row._PlayerUsernameText.rectTransform.position.y);
				row._CupImage.rectTransform.position = new Vector3(row._CupImage.rectTransform.position.x - 10f, row._CupImage.rectTransform.position.y);
				row._PlayerScoreText.rectTransform.position = new Vector3(row._PlayerScoreText.rectTransform.position.x - 5f, row._PlayerScoreText.rectTransform.position.y);
				row._MoveImmage.rectTransform.position = new Vector3(row._MoveImmage.rectTransform.position.x - 2.5f, row._MoveImmage.rectTransform.position.y);
			}
		}

		private void Update()
		{
			if (this._ObjectToFollow != null && this.m_folow)
			{
				// The z position is kept so that only the x and y of the target are copied.
				base.transform.position = new Vector3(this._ObjectToFollow.transform.position.x, this._ObjectToFollow.transform.position.y, base.transform.position.z);
			}
		}
	}
}
