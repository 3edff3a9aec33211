/*
 * Carries a single flag, _Player, as options for a boost effect.
 */
namespace Assets.Main.TicTacToeGlow.src.app.ui.Boosts
{
    public class BoostEffectOtions
    {
        public bool _Player;
    }
}
