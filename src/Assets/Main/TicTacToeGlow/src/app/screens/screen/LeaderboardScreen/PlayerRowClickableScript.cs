/*
 * A score row that copies another row's text and arrow, then moves its cup image left by the width
 * of the score text, clamped at a fixed limit.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen {
    public class PlayerRowClickableScript : PlayerScoreRowScript {
        public Image _CupImage;
        public const float MinCupImmagePosition = 398f;
        public const float MaxCupImmagePosition = 285.78f;

        public void Copy(PlayerScoreRowScript row) {
            _Id = row._Id;
            _PlayerRankText.text = row._PlayerRankText.text;
            _PlayerUsernameText.text = row._PlayerUsernameText.text;
            string length = row._PlayerScoreText.text;
            _PlayerScoreText.text = length;
            _PlayerMoveText.text = row._PlayerMoveText.text;
            _MoveImmage.sprite = row._MoveImmage.sprite;
            _MoveImmage.transform.localScale = row._MoveImmage.transform.localScale;

            // Allows 19 units per score character. A score of "1234" gives 76, so the cup sits at
            // 398 - 76 = 322. Six digits give 114, and 284 is clamped to 285.78.
            int cupImageYDiff = length.Length * 19;

            _CupImage.rectTransform.anchoredPosition = MinCupImmagePosition - cupImageYDiff <= MaxCupImmagePosition ? new Vector3(MaxCupImmagePosition, _CupImage.rectTransform.anchoredPosition.y) : new Vector3(MinCupImmagePosition - cupImageYDiff, _CupImage.rectTransform.anchoredPosition.y);
            // When the clamp applies, the source row's username box is narrowed by 35 units.
            if (MinCupImmagePosition - cupImageYDiff <= MaxCupImmagePosition) {
                row._PlayerUsernameText.rectTransform.sizeDelta = new Vector2(row._PlayerUsernameText.rectTransform.sizeDelta.x - 35f, row._PlayerUsernameText.rectTransform.sizeDelta.y);
            }

        }
    }
}
