/*
 * Exposes one shared TimeoutEngine through static calls. The engine is created only when
 * XUpdateFunction is read, so read it before calling Add or Remove, and invoke the Update delegate
 * it returns to drive the engine.
 */
using System;

namespace Nordedor.Framework.Utils.TimeManazment
{
    public class TimeoutSingleton
    {
        private static TimeoutEngine m_TimeoutEngine;

        public static Action XUpdateFunction
        {
            get
            {
                if (m_TimeoutEngine == null)
                {
                    m_TimeoutEngine = new TimeoutEngine();
                }
                return m_TimeoutEngine.Update;
            }
        }

        public static TimeoutElement Add(float delay, Action callBack, int repeatTimes = 0)
        {
            return m_TimeoutEngine.Add(delay, callBack, repeatTimes);
        }

        public static void Remove(TimeoutElement timeoutElement)
        {
            m_TimeoutEngine.Remove(timeoutElement);
        }
    }
}
