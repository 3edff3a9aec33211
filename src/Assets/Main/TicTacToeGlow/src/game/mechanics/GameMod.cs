/*
 * GameMod is the base for game modifiers stored as ScriptableObject assets. Each one owns a list
 * of conditions. Apply asks those conditions, with the controller's turn count, elapsed seconds
 * and the grid's move count, and calls the subclass's DoApply when they pass or NotApplied when
 * they don't. Init and Reset are empty hooks that GameMods calls at the start and end of a game.
 * ModifyCondition changes the interval of the first condition of a given type.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.game.mechanics.conditions;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using UnityEngine;
using Object = System.Object;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics
{
    [System.Serializable]
    public abstract class GameMod : ScriptableObject
    {
        [SerializeField]
        public List<IGameModCondition> _Conditions;

        /// <summary>
        /// When false, every condition must pass; when true, any single one is enough.
        /// </summary>
        public bool _AtLeasOneConditionMode = false;


        public abstract GameModType _Type { get; }


        #region CONSTRUCTORS

        /// <summary>
        /// Subclasses put their effect here; it runs only from Apply and only after IsSatisfied has
        /// returned true.
        /// </summary>
        protected abstract void DoApply(GameControll gameControll, GameGrid logicGrid,
            Assets.Main.TicTacToeGlow.src.game.view.GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai);


        protected GameMod(IGameModCondition[] conditions)
        {
            this._Conditions = conditions.ToList();
        }

        /// <summary>
        /// This replaces the whole condition list rather than appending to it, and returns the same
        /// instance so calls can be chained.
        /// </summary>
        public GameMod WithConditions(params IGameModCondition[] conditions)
        {
            this._Conditions = conditions.ToList();

            return this;
        }

        /// <summary>
        /// With an empty condition list, All returns true, so the mod applies on every call in the
        /// default mode, while Any returns false, so it never applies in at-least-one mode.
        /// </summary>
        protected virtual bool IsSatisfied(int turns, double secondselapsed, int moves)
        {
            return _AtLeasOneConditionMode == false
                ? _Conditions.All(x => x.IsSatisfied(turns, secondselapsed, moves)) //all should be satifisfied
                : _Conditions.Any(x => x.IsSatisfied(turns, secondselapsed, moves)); //at least one should be satifisfied
        }


        #endregion

        public virtual void Apply(GameControll gameControll, GameGrid logicGrid,
            Assets.Main.TicTacToeGlow.src.game.view.GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
            // Conditions that keep their own state, such as the seconds interval, change it during
            // this check, so each Apply call counts as one evaluation.
            if (IsSatisfied(gameControll._TurnCount, gameControll.TimeElapsed().TotalSeconds, logicGrid.GetMovesCount()))
                DoApply(gameControll, logicGrid, presentationGrid, ai);
            else NotApplied(gameControll, logicGrid, presentationGrid);
        }

        /// <summary>
        /// Called on every Apply whose conditions fail; subclasses use it for countdowns between
        /// applications.
        /// </summary>
        protected virtual void NotApplied(GameControll gameControll, GameGrid logicGrid,
            Assets.Main.TicTacToeGlow.src.game.view.GridSpaceView presentationGrid)
        {
        }

        public virtual void Reset(GameControll gameControll, GameGrid logicGrid,
            Assets.Main.TicTacToeGlow.src.game.view.GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
        }

        public virtual void Init(GameControll gameControll, GameGrid logicGrid,
            Assets.Main.TicTacToeGlow.src.game.view.GridSpaceView presentationGrid,
            Assets.Main.TicTacToeGlow.src.game.ai.IAIEngine ai)
        {
        }


        /// <summary>
        /// Only the first condition whose _Type matches is changed; other conditions of the same
        /// type keep their intervals, and a missing type is ignored.
        /// </summary>
        public void ModifyCondition(conditions.ConditionType type, int modification)
        {
            var condition = _Conditions.FirstOrDefault(x => x._Type == type);

            // Unity's bool conversion on a UnityEngine.Object is false for null and for destroyed
            // objects, so both are skipped.
            if (condition)
            {
                condition.SetInterval(modification);
            }
        }

        public void ModifyCondition(conditions.ConditionType type, float modification)
        {
            var condition = _Conditions.FirstOrDefault(x => x._Type == type);

            if (condition)
            {
                condition.SetInterval(modification);
            }
        }
    }
}
