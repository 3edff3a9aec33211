/*
 * Lazily created shared dispatcher for per-frame and interval callbacks. Add without a time adds
 * the action to a multicast delegate that runs on every CoreUpdate. Add with a time schedules it
 * on a private TimeoutEngine to repeat every time seconds, with no practical end. m_UniqueActions
 * records each delegate once, mapping interval actions to their TimeoutElement and per-frame
 * actions to null, and Remove uses that entry to choose how to unregister. Nothing runs unless the
 * owner calls CoreUpdate.
 */
using System;
using System.Collections.Generic;

namespace Nordedor.Framework.Utils.TimeManazment
{
    class UpdateSingleton
    {
        private TimeoutEngine m_TimeoutEngine;
        private Action m_Update;

        private Dictionary<Action, TimeoutElement> m_UniqueActions;

        public UpdateSingleton()
        {
            this.m_UniqueActions = new Dictionary<Action, TimeoutElement>();
            this.m_TimeoutEngine = new TimeoutEngine();
        }

        private static UpdateSingleton m_Instance;

        public static UpdateSingleton Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new UpdateSingleton();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// A delegate already registered in either way is ignored, so one action cannot be both
        /// per-frame and interval. A repeat count of int.MaxValue keeps it going.
        /// </summary>
        public void Add(Action function, float time)
        {
            if (!this.m_UniqueActions.ContainsKey(function))
            {
                this.m_UniqueActions[function] = this.m_TimeoutEngine.Add(time, function, int.MaxValue);
            }
        }

        public void Add(Action function)
        {
            if (!this.m_UniqueActions.ContainsKey(function))
            {
                this.m_Update += function;
                this.m_UniqueActions[function] = null;
            }
        }

        public void Remove(Action function)
        {
            if (this.m_UniqueActions.ContainsKey(function))
            {
                TimeoutElement el = this.m_UniqueActions[function];
                if (el == null)
                {
                    this.m_Update -= function;
                }
                else
                {
                    this.m_TimeoutEngine.Remove(el);
                }

                this.m_UniqueActions.Remove(function);
            }
        }

        public void CoreUpdate()
        {
            if (this.m_Update != null)
            {
                this.m_Update.Invoke();
            }

            this.m_TimeoutEngine.Update();
        }

    }

}
