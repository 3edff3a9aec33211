/*
 * AfterXMovesModCondtion passes once the grid's move count reaches a threshold. It stores that
 * threshold as an int, reads it back converted to any struct type, and sets it by parsing the text
 * of a given object.
 */
using System;
using Assets.Main.TicTacToeGlow.src.game.mechanics.conditions;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics.conditions
{
    public class AfterXMovesModCondtion : IGameModCondition
    {
        public int _MovesInterval;

        public AfterXMovesModCondtion(int movesInterval)
        {
            _MovesInterval = movesInterval;
        }
        public override ConditionType _Type
        {
            get { return ConditionType.MovesInterval; }
        }

        public override T GetInterval<T>()
        {
            // Convert.ChangeType turns the stored int into T's type code, so GetInterval<float>()
            // on 4 gives 4f.
            var obj = Convert.ChangeType(_MovesInterval, Type.GetTypeCode(typeof (T)));

            if (obj != null)
            {
                return (T) obj;
            }

            return default(T);
        }

        public AfterXMovesModCondtion WithAftermoves(int interval)
        {
            _MovesInterval = interval;

            return this;
        }

        public override bool IsSatisfied(int turns, double secondsElapsed, int moves)
        {
            // Once reached, it stays satisfied: with an interval of 4, moves 3 gives false while
            // 4, 5 and later give true.
            return moves >= _MovesInterval;
        }

        public override void SetInterval(object interval)
        {
            // Anything whose ToString is integer text is accepted, such as a boxed 5 or "5"; text
            // such as "2.5" throws FormatException.
            _MovesInterval = Int32.Parse(interval.ToString());
        }
    }
}
