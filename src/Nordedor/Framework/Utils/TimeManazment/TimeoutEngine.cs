/*
 * Schedules callbacks against Unity's Time.time. Add takes a pooled TimeoutElement, sets its fire
 * time to now plus delay and inserts it into a list kept sorted by that time. Update, which its
 * owner must call, fires each due element from the front of the list. It reschedules repeating
 * elements with a fresh delay measured from the firing frame, and returns finished elements to the
 * pool only after they leave the list. Remove and Clear also return elements to the pool.
 */
using System;
using System.Collections.Generic;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.ObjectPooling;
using UnityEngine;

namespace Nordedor.Framework.Utils.TimeManazment
{
    /// <summary>
    /// _ExecuteTime is the Time.time after which the element fires. _RepeatTimes counts the extra
    /// firings left, so an element fires 1 + repeatTimes times in all.
    /// </summary>
    public class TimeoutElement : PoolObject
    {
        public Action _CallBack;
        public float _Delay;
        public int _RepeatTimes;
        public float _ExecuteTime;
 

        /// <summary>
        /// Resets all fields, with _ExecuteTime set to -1, so a reused element carries no old
        /// callback or schedule.
        /// </summary>
        public override void Clean()
        {
            this._Delay = 0;
            this._RepeatTimes = 0;
            this._ExecuteTime = -1;
            this._CallBack = null;
        }
    }

    public class TimeoutEngine
    {
        private PoolFast<TimeoutElement> m_PoolTimeElement;
        /// <summary>
        /// Repeating elements that fired during this Update. They are rescheduled only after the
        /// due range has been removed, because inserting into m_sortedList during the loop would
        /// shift indices.
        /// </summary>
        private List<TimeoutElement> m_WaitForInit;
        /// <summary>
        /// Ascending by _ExecuteTime. Among equal times, the most recently inserted element comes
        /// first.
        /// </summary>
        private List<TimeoutElement> m_sortedList;
        private List<TimeoutElement> m_Fired;

        #region Init

        public TimeoutEngine()
        {
            this.m_PoolTimeElement = new PoolFast<TimeoutElement>(80, 20);
            this.m_WaitForInit = new List<TimeoutElement>();
            this.m_sortedList = new List<TimeoutElement>();
            this.m_Fired = new List<TimeoutElement>();
        }

        
        #endregion

        /// <summary>
        /// A null callback still takes an element from the pool but never schedules it. A zero
        /// delay fires on a later frame, not the current one, because an element is due only when
        /// its time is strictly less than Time.time.
        /// </summary>
        public TimeoutElement Add(float delay, Action callBack, int repeatTimes = 0)
        {
            TimeoutElement element = this.m_PoolTimeElement.GetInstance();
            element._ExecuteTime = delay + Time.time;
            element._Delay = delay;
            element._RepeatTimes = repeatTimes;
            element._CallBack = callBack;
            if (callBack != null)
            {
                this.AddSortedLinked(element);
            }
            return element;
        }

        /// <summary>
        /// Only an element still in the sorted list goes back to the pool, so a second Remove, or a
        /// Remove for an element that has already fired, does nothing.
        /// </summary>
        public void Remove(TimeoutElement timeoutElement)
        {
            if (this.m_sortedList.Remove(timeoutElement))
            {
                this.m_PoolTimeElement.SetToPool(timeoutElement);
            }
        }

        /// <summary>
        /// Scans for the first element due at or after the new one and inserts before it, or
        /// appends when every element is earlier. For example, times [1, 3, 3] plus a new 3 give
        /// [1, new 3, 3, 3].
        /// </summary>
        private void AddSortedLinked(TimeoutElement timeoutElemenet)
        {
            if (this.m_sortedList.Count == 0)
            {
                this.m_sortedList.Add(timeoutElemenet);
            }
            else
            {
                // i holds the count taken before any insert. The j == i - 1 branch appends when
                // the last original element is still earlier.
                for (int i = this.m_sortedList.Count, j = 0; j < i; j++)
                {
                    TimeoutElement item = this.m_sortedList[j];
                    if (item._ExecuteTime >= timeoutElemenet._ExecuteTime)
                    {
                        this.m_sortedList.Insert(j, timeoutElemenet);
                        break;
                    }
                    if (j == i - 1)
                    {
                        this.m_sortedList.Add(timeoutElemenet);
                    }
                }
            }
        }

        /// <summary>
        /// Fires due elements from the front of the list. Each callback runs inside try/catch, so a
        /// failing callback is logged and the remaining ones still run. lastIndex tracks the last
        /// due index, so every fired element leaves the list in a single RemoveRange.
        /// </summary>
        public void Update()
        {
            int lastIndex = -1;
            if (this.m_sortedList == null)
            {
                return;
            }
            for (int i = 0; i < this.m_sortedList.Count; i++)
            {
                TimeoutElement tInfo = this.m_sortedList[i];
                if (tInfo._ExecuteTime < Time.time)
                {
                    // A repeating element is scheduled again as itself, so whoever holds it can still remove it.
                    bool repeat = tInfo._RepeatTimes > 0;
                    if (repeat)
                    {
                        tInfo._RepeatTimes--;
                        m_WaitForInit.Add(tInfo);
                    }
                    lastIndex = i;
                    if (tInfo._CallBack != null)
                    {
                        try
                        {
                            tInfo._CallBack.Invoke();
                        }
                        catch (Exception ex)
                        {
                            Assets.Main.TicTacToeGlow.src.app.AnalyticsHelper.LogException(ex);
                            Debug.LogError(ex);
                        }
                    }

                    // Pooled only once out of the list: a callback's Add must not get it back while it is still listed.
                    if (!repeat)
                    {
                        this.m_Fired.Add(tInfo);
                    }

                }
                else
                {
                    // The list is sorted, so the first element that is not yet due ends the scan.
                    break;
                }
            }
            if (lastIndex != -1)
            {
                this.m_sortedList.RemoveRange(0, lastIndex + 1);
            }
            this.m_Fired.ForEach(this.m_PoolTimeElement.SetToPool);
            this.m_Fired.Clear();

            if (this.m_WaitForInit.Count > 0)
            {
                for (int i = 0; i < this.m_WaitForInit.Count; i++)
                {
                    // Repeats restart from this frame's Time.time rather than from their previous
                    // fire time, so a late frame delays later firings instead of catching up. For
                    // example, a delay of 5 fired at 10.2 is next due after 15.2.
                    this.m_WaitForInit[i]._ExecuteTime = this.m_WaitForInit[i]._Delay + Time.time;
                    this.AddSortedLinked(this.m_WaitForInit[i]);
                }
                this.m_WaitForInit.Clear();
            }
        }

        /// <summary>
        /// Logs each pending fire time in list order.
        /// </summary>
        public void ShowSort()
        {
            Log.Debug("=======");
            for (int i = 0; i < this.m_sortedList.Count; i++)
            {
                TimeoutElement element = this.m_sortedList[i];
                Log.Debug(element._ExecuteTime);
            }
        }

        /// <summary>
        /// Pools every scheduled element and empties the list. Elements that callers still hold
        /// then point to pooled objects that may be reused.
        /// </summary>
        public void Clear()
        {
            for (int i = 0; i < this.m_sortedList.Count; i++)
            {
                TimeoutElement element = this.m_sortedList[i];
                this.m_PoolTimeElement.SetToPool(element);
            }
            this.m_sortedList.Clear();
        }
    }
}
