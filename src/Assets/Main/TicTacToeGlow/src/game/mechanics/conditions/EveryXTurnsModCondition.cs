/*
 * EveryXTurnsModCondition passes on every turn count that is a multiple of its interval. The
 * interval is stored as an int, read back converted, and set by parsing text.
 */
using System;
using Assets.Main.TicTacToeGlow.src.game.mechanics.conditions;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics.conditions
{
    public class EveryXTurnsModCondition : IGameModCondition
    {
        public int _TurnsInterval;

        public EveryXTurnsModCondition(int turnsInterval)
        {
            _TurnsInterval = turnsInterval;
        }

        public override ConditionType _Type
        {
            get { return ConditionType.TurnInterval; }
        }

        public override T GetInterval<T>()
        {
            var obj = Convert.ChangeType(_TurnsInterval, Type.GetTypeCode(typeof (T)));

            if (obj != null)
            {
                return (T) obj;
            }

            return default(T);
        }

        public EveryXTurnsModCondition WithTurnInterval(int interval)
        {
            _TurnsInterval = interval;

            return this;
        }

        public override bool IsSatisfied(int turns, double secondsElapsed, int moves)
        {
            // With an interval of 3, turns 0, 3 and 6 pass and 1, 2 and 4 fail. An interval of 0
            // throws DivideByZeroException.
            return turns%_TurnsInterval == 0;
        }

        public override void SetInterval(object interval)
        {
            // Parsing the object's text means a boxed int or integer string works, while
            // non-integer text throws FormatException.
            _TurnsInterval = int.Parse(interval.ToString());
        }
    }
}
