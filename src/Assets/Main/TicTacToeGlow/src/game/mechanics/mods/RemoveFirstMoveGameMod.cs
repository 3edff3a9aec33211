/*
 * RemoveFirstMoveGameMod keeps one placed tile marked for removal with a turn countdown shown on
 * that tile. When its conditions fail, NotApplied picks a tile the first time and then counts down
 * on later calls, updating the label and fading the tile. When they pass, DoApply takes the marked
 * tile off the logic grid, the AI and the view, and marks the next one at once. Reset drops the
 * marked tile so the next game selects one again.
 */
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Assets.Main.TicTacToeGlow.src.game.mechanics.conditions;
using Assets.Main.TicTacToeGlow.src.game.view;
using DG.Tweening;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics.mods
{
    public class RemoveFirstMoveGameMod : GameMod
    {
        public RemoveFirstMoveGameMod(params IGameModCondition[] conditions)
            : base(conditions)
        {
        }

        public override GameModType _Type
        {
            get { return GameModType.RemoveFirstMove; }
        }

        /// <summary>
        /// The tile counting down to removal; null means none has been picked since the last Reset.
        /// </summary>
        private Tile _RemoveTile = null;
        bool removed = true;
        /// <summary>
        /// The countdown shown on the marked tile's label.
        /// </summary>
        int m_turnsRemaining;

        protected override void DoApply(GameControll gameControll, GameGrid logicGrid,
            GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            // If the conditions pass before any tile was picked, the call does nothing.
            if (_RemoveTile != null)
            {
                RemoveFile(logicGrid, presentationGrid, ai);
                // A new tile is marked as soon as the old one is gone, with the countdown
                // restarted from the full interval.
                SelectFileToRemove(logicGrid, presentationGrid, gameControll._TurnCount);
            }
        }

        void RemoveFile(GameGrid logicGrid, GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            logicGrid.RemoveTile(_RemoveTile);

            // The AI undoes the move at the same cell and type so its board matches the logic
            // grid.
            if (ai != null) ai.Undo(new Position()
            {
                _X = _RemoveTile._X,
                _Y = _RemoveTile._Y,
                _Type = _RemoveTile._Type
            });

            // The view cell is set back to empty before its countdown label is hidden.
            presentationGrid.SetType(_RemoveTile._X, _RemoveTile._Y, Tile.TYPE_NONE, true);
            var tileView = presentationGrid.GetTileView(_RemoveTile._X, _RemoveTile._Y);

            if (tileView)
            {
                tileView._TurnsLeftLabel.gameObject.Deactivate();
            }

            removed = true;
        }

        protected override void NotApplied(GameControll gameControll, GameGrid logicGrid, GridSpaceView presentationGrid)
        {
            ///decrsease countdown

            if (_RemoveTile == null)
            {
                // The first pick starts one lower; with an interval of 3, the countdown starts at
                // 2.
                SelectFileToRemove(logicGrid, presentationGrid, gameControll._TurnCount, -1);
            }
            else
            {
                removed = false;
                m_turnsRemaining--;

                var tileView = presentationGrid.GetTileView(_RemoveTile._X, _RemoveTile._Y);
                if (tileView)
                {
                    tileView._TurnsLeftLabel.AnimateScore(false, m_turnsRemaining, 0, -1);

                    // The fraction of the interval still left sets the tile's opacity. With 2 of 4
                    // left the ratio is 0.5 and alpha becomes 0.15 + 0.35 = 0.5. At 0 left it
                    // reaches 0.15, and at a full countdown it reaches 0.85.
                    var ratio = (float) m_turnsRemaining/(float) GetConditionInterval(gameControll._TurnCount);

                    tileView.GetGraphic().GetComponent<DynamicMaterial>().DOFade(0.15f + 0.7f*ratio, 0.3f);
                }
            }
        }


        void SelectFileToRemove(GameGrid logicGrid, GridSpaceView presentationGrid, int turns, int modification = 0)
        {
            m_turnsRemaining = GetConditionInterval(turns) + modification;

            // The marked tile is whatever GetFirst returns on the logic grid at this moment.
            _RemoveTile = logicGrid.GetFirst();

            var tileView = presentationGrid.GetTileView(_RemoveTile._X, _RemoveTile._Y);

            if (tileView)
            {
                tileView._TurnsLeftLabel.gameObject.Activate();
                tileView._TurnsLeftLabel._WinsScore.text = m_turnsRemaining.ToString();
            }
        }

        /// <summary>
        /// Conditions are matched by exact runtime type. The moves interval is used only on turns
        /// before 2, and only while its check with zero moves fails, which holds whenever its
        /// threshold is above 0. Otherwise the turns interval is used, and 0 if there is neither.
        /// For example, with moves 5 and turns 3, turn 1 gives 5 and turn 2 gives 3.
        /// </summary>
        private int GetConditionInterval(int turn)
        {
            var count = _Conditions.FirstOrDefault(x => x.GetType() == typeof (AfterXMovesModCondtion));

            if (count != null && !count.IsSatisfied(turn, 0, 0) && turn < 2)
            {
                return count.GetInterval<int>();
            }

            var turns = _Conditions.FirstOrDefault(x => x.GetType() == typeof (EveryXTurnsModCondition));

            if (turns != null)
            {
                return turns.GetInterval<int>();
            }

            return default(int);
        }


        public override void Reset(GameControll gameControll, GameGrid logicGrid, GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            base.Reset(gameControll, logicGrid, presentationGrid, ai);

            // The countdown is left as is because the next selection recomputes it.
            _RemoveTile = null;
        }
    }
}
