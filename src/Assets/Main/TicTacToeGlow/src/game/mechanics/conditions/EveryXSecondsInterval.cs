/*
 * EveryXSecondsInterval fires at most once per check for each full _Seconds span of elapsed time.
 * It counts the spans it has already fired for and restarts that count when the elapsed time goes
 * backwards, as when a new game's clock starts.
 */
using System;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.mechanics.conditions
{
    public class EveryXSecondsInterval : IGameModCondition
    {
        public float _Seconds;


        /// <summary>
        /// m_count is the number of spans already fired for, and m_lastElapsed is the time passed
        /// on the previous check.
        /// </summary>
        int m_count = 0;
        double m_lastElapsed = 0;
        
        public EveryXSecondsInterval(float seconds)
        {
            _Seconds = seconds;
        }

        public override ConditionType _Type
        {
            get { return ConditionType.TimeInterval; }
        }

        public override T GetInterval<T>()
        {
            var obj = Convert.ChangeType(_Seconds, Type.GetTypeCode(typeof (T)));

            if (obj != null)
            {
                return (T) obj;
            }

            return default(T);
        }

        public EveryXSecondsInterval WithimeInterval(float seconds)
        {
            _Seconds = seconds;

            return this;
        }

        public override bool IsSatisfied(int turns, double secondsElapsed, int moves)
        {
            // A smaller elapsed value than last time means the clock was restarted, so the fired
            // spans start again from zero.
            if (secondsElapsed < m_lastElapsed) m_count = 0;
            m_lastElapsed = secondsElapsed;

            // With _Seconds 5: at 5.2 the test is 5.2 - 0 >= 5, so it fires and the count becomes
            // 1; at 7 it is 2 < 5, so nothing; at 10.1 it is 5.1, so it fires again. After a jump
            // from 0 to 12 it fires once and catches up on the next check.
            if (secondsElapsed - m_count * _Seconds >= _Seconds)
            {
                m_count++;
                return true;
            }

            return false;
        }

        public override void SetInterval(object interval)
        {
            _Seconds = float.Parse(interval.ToString());
        }
    }
}
