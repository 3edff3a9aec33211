/*
 * OnStartXModCondition passes from turn 1 onward, whatever its interval. _StartRepeats is only
 * carried as the interval value for a mod to read.
 */
using System;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics.conditions
{
    public class OnStartXModCondition : IGameModCondition
    {
        /// <summary>
        /// StartBlockedAndRemovingGameMod reads this through GetInterval&lt;int&gt; as the number
        /// of tiles to block at the start.
        /// </summary>
        public int _StartRepeats;

        public override ConditionType _Type
        {
            get { return ConditionType.StartingLoop; }
        }

        public override bool IsSatisfied(int turns, double secondsElapsed, int moves)
        {
            return turns >= 1;
        }

        public override T GetInterval<T>()
        {
            var obj = Convert.ChangeType(_StartRepeats, Type.GetTypeCode(typeof (T)));

            if (obj != null)
            {
                return (T) obj;
            }

            return default(T);
        }

        public override void SetInterval(object interval)
        {
            _StartRepeats = int.Parse(interval.ToString());
        }
    }
}
