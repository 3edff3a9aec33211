/*
 * Holds end-of-game results in public fields: score, win reward, stars, player moves, and win,
 * advance and next-level flags.
 */
namespace Assets.Main.GlowChess.src.ui.Popup
{
    public class GameOverDialogParams
    {
        public int _Score;

        public int _WinScoreReward;

        public int _Stars;

        public int _PlayerMoves;

        public bool _PlayerWin;

        public bool _PlayerAdvanced;

        public bool _CanGoNextLevel;
    }
}
