/*
 * TurnGridClockwiseGameMod rotates the grid's view port by 90 degrees about z over 1.5 seconds
 * each time its conditions pass. It changes only the presentation; the logic grid and AI are not
 * touched. The view's _IsAnimating flag is held true while the tween runs.
 */
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.view;
using DG.Tweening;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics.mods
{
    public class TurnGridClockwiseGameMod : GameMod
    {
        public BoostEffect _Effect;

        public TurnGridClockwiseGameMod(params IGameModCondition[] conditions) : base(conditions)
        {
        }

        public override GameModType _Type
        {
            get { return GameModType.TurnGridClockwise; }
        }

        protected override void DoApply(GameControll gameControll, GameGrid logicGrid,
            GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            // The flag is cleared in the tween's OnComplete callback, so it stays true for the
            // whole 1.5 seconds.
            presentationGrid._IsAnimating = true;
            // The target is the current z angle minus 90, so a grid at 90 degrees ends at 0 and
            // each application turns it a further quarter.
            presentationGrid._GridViewPort.transform.DORotate(new UnityEngine.Vector3(0, 0,
                presentationGrid._GridViewPort.transform.eulerAngles.z - 90), 1.5f).OnComplete(() =>
            {
                presentationGrid._IsAnimating = false;
            });
        }
    }
}
