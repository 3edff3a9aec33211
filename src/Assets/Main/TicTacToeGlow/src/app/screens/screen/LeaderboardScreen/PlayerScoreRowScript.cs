/*
 * View for one leaderboard row, holding the text and image fields that LeaderboardView fills. _Id
 * is the list index used to find the row for reuse.
 */
using System;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen {
    public class PlayerScoreRowScript : MonoBehaviour {
        public int _Id;
        public Text _PlayerUsernameText;
        public Text _PlayerRankText;
        public Text _PlayerScoreText;
        public Text _PlayerMoveText;
        public Image _MoveImmage;
        public Image _AdvanceImage;
        public GameObject _Panel;

        public void Advance(Boolean advanceRow) {
            if (advanceRow) {
                _AdvanceImage.gameObject.Activate();
            } else {
                _AdvanceImage.gameObject.Deactivate();
            }
        }
        /// <summary>
        /// Only the inner panel is hidden, so the row keeps its place in the layout.
        /// </summary>
        public void Hide() {
            _Panel.Deactivate();
        }


        public void SetPlayerRow() {
        }

        /// <summary>
        /// Resets a reused row: removes the advance marker and shows the panel again after Hide.
        /// </summary>
        public void Clear() {
            _AdvanceImage.gameObject.Deactivate();
            _Panel.Activate();
        }
    }
}
