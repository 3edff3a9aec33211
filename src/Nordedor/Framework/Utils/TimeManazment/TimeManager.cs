/*
 * Tracks named countdown timers as UTC wall-clock deadlines kept in a serializable TimeManagerVO,
 * and moves each timer from the running map to the expired map once its deadline passes. Refresh
 * does that move. It runs about every 5 seconds of Time.time through UpdateSingleton, and also at
 * the start of several queries. For each newly expired timer it dispatches SignalExpiredTimer and
 * any per-id ExpiredCallback, then SignalRefresh. Expiry also records the timer in a first-time
 * map, which IsFirstTimeExpiredRequest consumes once. One instance is built by Init and read
 * through Instance, so Init must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using strange.extensions.signal.impl;
using Nordedor.Framework.Utils.Helpers;

namespace Nordedor.Framework.Utils.TimeManazment
{
    public class TimeManager
    {
        /// <summary>
        /// Dispatched only by Refresh, for each timer found past its deadline; SetExpiredIfRunning
        /// and ExpiredAll skip it and run only the per-id callbacks.
        /// </summary>
        public Signal<TimerInfoVO> SignalExpiredTimer;
        /// <summary>
        /// Dispatched after timers are created, extended, expired or removed. RemoveExpireted,
        /// Clear and IsFirstTimeExpiredRequest change the maps without dispatching it.
        /// </summary>
        public Signal SignalRefresh;

        /// <summary>
        /// Scratch list of ids that Refresh found expired. The ids are removed from the running map
        /// only after the foreach ends, because a Dictionary cannot be modified while it is being
        /// enumerated.
        /// </summary>
        private readonly List<string> m_MoveToExpired = new List<string>();
        /// <summary>
        /// Not copied: every method edits the caller's TimeManagerVO maps in place, so whoever
        /// holds that object sees each change.
        /// </summary>
        private readonly TimeManagerVO m_TimeManagerVO;
        /// <summary>
        /// Per-id callback lists are kept apart from TimeManagerVO, so they are not part of its
        /// serialized state.
        /// </summary>
        private readonly Dictionary<string, ExpiredCallback> m_SignalExpiredTimerById;

        /// <summary>
        /// Registers Refresh on UpdateSingleton, then refreshes once, so any running timer already
        /// past its deadline expires at construction. Because no signal listeners or callbacks
        /// exist yet, such timers only land in the expired and first-time maps.
        /// </summary>
        public TimeManager(TimeManagerVO timeManagerVO)
        {
            this.m_TimeManagerVO = timeManagerVO;
            this.SignalExpiredTimer = new Signal<TimerInfoVO>();
            this.SignalRefresh = new Signal();
            this.m_SignalExpiredTimerById = new Dictionary<string, ExpiredCallback>();
            // A repeat count of int.MaxValue keeps Refresh scheduled about every 5 seconds while
            // UpdateSingleton.CoreUpdate is being called.
            UpdateSingleton.Instance.Add(this.Refresh, 5);
            this.Refresh();
        }

        /// <summary>
        /// Creates the ExpiredCallback for an id on first use. An equal delegate added twice is
        /// kept once. Callbacks stay registered across timer restarts, since expiry never removes
        /// them.
        /// </summary>
        public void AddSignalExpired(string id, Action<TimerInfoVO> action)
        {
            if (!this.m_SignalExpiredTimerById.ContainsKey(id))
            {
                this.m_SignalExpiredTimerById[id] = new ExpiredCallback();
            }
            ExpiredCallback callback = this.m_SignalExpiredTimerById[id];
            callback.AddAction(action);
        }

        /// <summary>
        /// Does nothing for an id that never had a callback; an emptied ExpiredCallback stays in
        /// the map.
        /// </summary>
        public void RemoveSignalExpired(string id, Action<TimerInfoVO> action)
        {
            if (this.m_SignalExpiredTimerById.ContainsKey(id))
            {
                ExpiredCallback callback = this.m_SignalExpiredTimerById[id];
                callback.RemoveAction(action);
            }
        }

        /// <summary>
        /// Drops expired and first-time entries but keeps running timers; no SignalRefresh is
        /// dispatched.
        /// </summary>
        public void RemoveExpireted()
        {
            this.m_TimeManagerVO._ExpiredTimer.Clear();
            this.m_TimeManagerVO._FirstTimeExpiredRequestTimer.Clear();
        }

        /// <summary>
        /// Empties all three maps, while per-id callbacks stay registered; no SignalRefresh is
        /// dispatched.
        /// </summary>
        public void Clear()
        {
            this.RemoveExpireted();
            this.m_TimeManagerVO._RunningTimer.Clear();
        }

        /// <summary>
        /// Copies the running keys first, because SetExpiredIfRunning removes entries from the
        /// running map during the loop. A first-time entry is added only when
        /// firstTimeExpirateRequest is true.
        /// </summary>
        public void ExpiredAll(bool firstTimeExpirateRequest)
        {
            List<string> list = this.m_TimeManagerVO._RunningTimer.Keys.ToList<string>();
            for (int i = 0; i < list.Count; i++)
            {
                string key = list[i];
                this.SetExpiredIfRunning(key, firstTimeExpirateRequest);
            }
        }
        /// <summary>
        /// Starts or restarts id with a deadline expiredSecond seconds after the current UTC time;
        /// for example, 60 gives a deadline one minute ahead. It returns true if the id was already
        /// running or expired and false for a new id; in every case the new TimerInfoVO replaces
        /// the old one. A value of zero or less makes the timer expire at the next Refresh, because
        /// IsExpirated counts equality as expired.
        /// </summary>
        public bool CreateTimer(string id, float expiredSecond)
        {
            TimerInfoVO timerInfo = new TimerInfoVO();
            timerInfo._Id = id;
            timerInfo._ExpirateDateTime = DateTime.UtcNow.Add(TimeSpan.FromSeconds((double)expiredSecond));
            // DateTime.ToString() uses the current culture's default format.
            timerInfo._ExpirateDateTimeString = timerInfo._ExpirateDateTime.ToString();
            timerInfo._IsExpired = false;
            timerInfo._Duration = expiredSecond;
            timerInfo._SecondsRemaining = expiredSecond;
            
            // Restarting a running timer replaces it in place; no expiry signal or callback fires
            // for the old deadline.
            if (this.m_TimeManagerVO._RunningTimer.ContainsKey(id))
            {
                this.m_TimeManagerVO._RunningTimer[id] = timerInfo;
                this.SignalRefresh.Dispatch();
                return true;
            }

            // Restarting an expired id also clears its pending first-time entry.
            // RemoveFromExpiredAndFirstTime dispatches SignalRefresh itself, so this path
            // dispatches it twice.
            if (this.m_TimeManagerVO._ExpiredTimer.ContainsKey(id))
            {
                this.RemoveFromExpiredAndFirstTime(id);
                this.m_TimeManagerVO._RunningTimer[id] = timerInfo;
                this.SignalRefresh.Dispatch();
                return true;
            }
            this.m_TimeManagerVO._RunningTimer[id] = timerInfo;
            this.SignalRefresh.Dispatch();
            return false;
        }

        /// <summary>
        /// Moves a running timer's deadline by addSecond; a negative value brings it closer. For
        /// example, 30 s left plus 15 gives a deadline 45 s out. Expired timers are not revived and
        /// return false. _Duration is left at its creation value.
        /// </summary>
        public bool IncreaseTimerIfRunning(string id, float addSecond)
        {
            if (this.m_TimeManagerVO._RunningTimer.ContainsKey(id))
            {

                this.m_TimeManagerVO._RunningTimer[id]._ExpirateDateTime = this.m_TimeManagerVO._RunningTimer[id]._ExpirateDateTime.Add(TimeSpan.FromSeconds(addSecond));
                this.m_TimeManagerVO._RunningTimer[id]._ExpirateDateTimeString = this.m_TimeManagerVO._RunningTimer[id]._ExpirateDateTime.ToString();
                // Adjusts the stored _SecondsRemaining, which may be stale, since only
                // GetTimerInfo recomputes it from the deadline.
                this.m_TimeManagerVO._RunningTimer[id]._SecondsRemaining += addSecond;
                this.SignalRefresh.Dispatch();
                return true;
            }
            return false;
        }

        /// <summary>
        /// True once the current UTC time has reached date, with equality counting as expired.
        /// CompareTo ignores DateTime.Kind, so date must already be UTC.
        /// </summary>
        public static bool IsExpirated(DateTime date)
        {
            return DateTime.UtcNow.CompareTo(date) >= 0;
        }

        /// <summary>
        /// Clears id from the expired and first-time maps and dispatches SignalRefresh; the caller
        /// puts it back in the running map.
        /// </summary>
        private void RemoveFromExpiredAndFirstTime(string id)
        {
            this.m_TimeManagerVO._ExpiredTimer.Remove(id);
            if (this.m_TimeManagerVO._FirstTimeExpiredRequestTimer.ContainsKey(id))
            {
                this.m_TimeManagerVO._FirstTimeExpiredRequestTimer.Remove(id);
            }
            this.SignalRefresh.Dispatch();
        }

        /// <summary>
        /// Forgets id in every map. Dictionary.Remove returns false for an absent key instead of
        /// throwing, so unknown ids are accepted, while a null id throws ArgumentNullException.
        /// Per-id callbacks are kept.
        /// </summary>
        public void RemoveTimer(string id)
        {

            this.m_TimeManagerVO._RunningTimer.Remove(id);
            this.m_TimeManagerVO._ExpiredTimer.Remove(id);
            this.m_TimeManagerVO._FirstTimeExpiredRequestTimer.Remove(id);

            this.SignalRefresh.Dispatch();
        }

        /// <summary>
        /// Refreshes first, so a timer past its deadline is returned from the expired map instead
        /// of as running. Expired entries keep the last _SecondsRemaining they had. An unknown id
        /// returns null.
        /// </summary>
        public TimerInfoVO GetTimerInfo(string id)
        {
            this.Refresh();
            if (this.m_TimeManagerVO._ExpiredTimer.ContainsKey(id))
            {
                return this.m_TimeManagerVO._ExpiredTimer[id];
            }
            if (this.m_TimeManagerVO._RunningTimer.ContainsKey(id))
            {
                TimerInfoVO _TimerInfoVO = this.m_TimeManagerVO._RunningTimer[id];
                // Stores the recomputed value on the shared map entry; for example, a deadline
                // 90.5 s ahead gives 90.5, visible to every holder of that object.
                _TimerInfoVO._SecondsRemaining = (float)(_TimerInfoVO._ExpirateDateTime - System.DateTime.UtcNow).TotalSeconds;
                return _TimerInfoVO;
            }
            return null;
        }

        /// <summary>
        /// Seconds until the deadline, computed fresh each call, and negative once the deadline has
        /// passed.
        /// </summary>
        public static double GetTimerInfoExpireteTime(TimerInfoVO timer)
        {
            return timer._ExpirateDateTime.Subtract(GetCurrentTime()).TotalSeconds;
        }

        /// <summary>
        /// The same difference as a TimeSpan.
        /// </summary>
        public static TimeSpan GetTimerInfoExpirateTimeSpan(TimerInfoVO timer)
        {
            return timer._ExpirateDateTime.Subtract(GetCurrentTime());
        }

        /// <summary>
        /// Neither refreshes nor checks whether the timer has expired.
        /// </summary>
        public string GetTimerInfoExpireteTimeFormat(TimerInfoVO timer)
        {
            float seconds = (float)GetTimerInfoExpireteTime(timer);
            return DateTimeHelper.FormatTimeIntervalDigital(seconds);
        }

        /// <summary>
        /// Returns "n/a" for an unknown id. Because GetTimerInfo refreshes first, an expired timer
        /// is formatted from a deadline that lies in the past.
        /// </summary>
        public string GetTimerInfoExpireteTimeFormat(string timerId)
        {
            TimerInfoVO timer = this.GetTimerInfo(timerId);
            if (timer == null)
            {
                return "n/a";
            }
            float seconds = (float)GetTimerInfoExpireteTime(timer);
            return DateTimeHelper.FormatTimeIntervalDigital(seconds);
        }

        /// <summary>
        /// Refreshes before answering, so a timer past its deadline returns false here and fires
        /// its expiry signals as a side effect of this query.
        /// </summary>
        public bool IsRunning(string id)
        {
            this.Refresh();
            return this.m_TimeManagerVO._RunningTimer.ContainsKey(id);
        }

        /// <summary>
        /// Refreshes first, so a deadline that has just passed already counts as expired.
        /// </summary>
        public bool IsExpired(string id)
        {
            this.Refresh();
            return this.m_TimeManagerVO._ExpiredTimer.ContainsKey(id);
        }

        /// <summary>
        /// Checks without refreshing; a running timer past its deadline still exists either way, so
        /// the answer is unaffected.
        /// </summary>
        public bool IsExist(string id)
        {
            return this.m_TimeManagerVO._ExpiredTimer.ContainsKey(id) || this.m_TimeManagerVO._RunningTimer.ContainsKey(id);
        }

        /// <summary>
        /// True for an unknown id; for a known id, IsExpired refreshes and then checks the expired
        /// map.
        /// </summary>
        public bool NotExistsOrExpired(string id)
        {
            return !this.IsExist(id) || IsExpired(id);
        }

        /// <summary>
        /// Reports each expiry once: it returns true and removes the first-time entry, so later
        /// calls return false until the timer expires again. Refresh runs first, so a deadline that
        /// has just passed counts.
        /// </summary>
        public bool IsFirstTimeExpiredRequest(string id)
        {
            this.Refresh();
            if (this.m_TimeManagerVO._FirstTimeExpiredRequestTimer.ContainsKey(id))
            {
                this.m_TimeManagerVO._FirstTimeExpiredRequestTimer.Remove(id);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Forces a running timer to expire now: it moves to the expired map and its per-id
        /// callbacks run before SignalRefresh. Returns false when id is not running, including when
        /// it has already expired.
        /// </summary>
        public bool SetExpiredIfRunning(string id, bool firstTimeExpirateRequest)
        {
            if (this.m_TimeManagerVO._RunningTimer.ContainsKey(id))
            {
                TimerInfoVO timerInfo = this.m_TimeManagerVO._RunningTimer[id];

                timerInfo._IsExpired = true;
                // Setting the deadline to now makes the remaining time read about zero instead of
                // the original time left.
                timerInfo._ExpirateDateTime = GetCurrentTime();
                timerInfo._ExpirateDateTimeString = timerInfo._ExpirateDateTime.ToString();

                this.m_TimeManagerVO._RunningTimer.Remove(id);
                this.m_TimeManagerVO._ExpiredTimer[id] = timerInfo;
                if (firstTimeExpirateRequest)
                {
                    this.m_TimeManagerVO._FirstTimeExpiredRequestTimer[id] = timerInfo;
                }

                if (this.m_SignalExpiredTimerById.ContainsKey(id))
                {
                    ExpiredCallback signalById = this.m_SignalExpiredTimerById[id];
                    signalById.Execute(timerInfo);
                }
                this.SignalRefresh.Dispatch();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a new list holding the live TimerInfoVO objects. No Refresh runs, so running
        /// entries may already be past their deadline.
        /// </summary>
        public List<TimerInfoVO> GetExpiredIds()
        {
            return this.m_TimeManagerVO._ExpiredTimer.Values.ToList<TimerInfoVO>();
        }

        public List<TimerInfoVO> GetRunningIds()
        {
            return this.m_TimeManagerVO._RunningTimer.Values.ToList<TimerInfoVO>();
        }

        public List<TimerInfoVO> GetViewFirstTimeExpiredRequest()
        {
            return this.m_TimeManagerVO._FirstTimeExpiredRequestTimer.Values.ToList<TimerInfoVO>();
        }

        public static DateTime GetCurrentTime()
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// Works in two passes. The first walks the running map and records each timer whose
        /// deadline has been reached in the expired and first-time maps. The second removes those
        /// timers from the running map and only then notifies. Since every map change is done
        /// before any listener runs, a listener that calls back into TimeManager sees consistent
        /// maps.
        /// </summary>
        private void Refresh()
        {
            foreach (KeyValuePair<string, TimerInfoVO> pair in this.m_TimeManagerVO._RunningTimer)
            {
                if (IsExpirated(pair.Value._ExpirateDateTime))
                {
                    // The same TimerInfoVO instance goes into both maps, so a later edit shows in
                    // both.
                    pair.Value._IsExpired = true;
                    this.m_TimeManagerVO._FirstTimeExpiredRequestTimer[pair.Value._Id] = pair.Value;
                    this.m_TimeManagerVO._ExpiredTimer[pair.Value._Id] = pair.Value;
                    this.m_MoveToExpired.Add(pair.Value._Id);
                }
            }
            if (this.m_MoveToExpired.Count > 0)
            {
                // Copies the ids so notification works from a private list that a reentrant
                // Refresh cannot change.
                List<string> ids = new List<string>(this.m_MoveToExpired);
                List<TimerInfoVO> infos = new List<TimerInfoVO>();
                for (int i = 0; i < ids.Count; i++)
                {
                    infos.Add(this.m_TimeManagerVO._RunningTimer[ids[i]]);
                    this.m_TimeManagerVO._RunningTimer.Remove(ids[i]);
                }
                // Cleared before any listener runs, so a nested Refresh starts empty. Otherwise it
                // would try to remove these ids again, and the running-map index lookup would
                // throw KeyNotFoundException.
                this.m_MoveToExpired.Clear();
                for (int i = 0; i < ids.Count; i++)
                {
                    string id = ids[i];
                    TimerInfoVO timerInfo = infos[i];
                    // For each timer, the global signal fires before that id's callbacks; timers
                    // are handled in the order the running map produced them.
                    this.SignalExpiredTimer.Dispatch(timerInfo);
                    
                    if (this.m_SignalExpiredTimerById.ContainsKey(id))
                    {
                        ExpiredCallback signalById = this.m_SignalExpiredTimerById[id];
                        signalById.Execute(timerInfo);
                    }
                }
                this.m_MoveToExpired.Clear();
                this.SignalRefresh.Dispatch();
            }
        }

        #region Singletone

        private static TimeManager m_Instance;

        /// <summary>
        /// A second call throws NotImplementedException, so call this exactly once, before anything
        /// reads Instance.
        /// </summary>
        public static void Init(TimeManagerVO timeManagerVO)
        {
            if (m_Instance == null)
            {
                m_Instance = new TimeManager(timeManagerVO);
            }
            else
            {
                throw new NotImplementedException("Instancia uz bola z inicializovana");
            }
        }

        /// <summary>
        /// Throws NotImplementedException until Init has run; it never creates the instance itself.
        /// </summary>
        public static TimeManager Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    throw new NotImplementedException("aplikacia nieje z inicializovana");
                }

                return m_Instance;
            }
        }

        #endregion
    }

    /// <summary>
    /// Ordered list of distinct callbacks for one timer id. Duplicates are found by delegate
    /// equality, so the same method on the same target is stored once.
    /// </summary>
    class ExpiredCallback
    {
        private readonly List<Action<TimerInfoVO>> m_UniqueActions;

        public ExpiredCallback()
        {
            m_UniqueActions = new List<Action<TimerInfoVO>>();
        }

        public void AddAction(Action<TimerInfoVO> action)
        {
            if (m_UniqueActions.IndexOf(action) == -1)
            {
                m_UniqueActions.Add(action);
            }
        }

        public void RemoveAction(Action<TimerInfoVO> action)
        {
            if (m_UniqueActions.IndexOf(action) != -1)
            {
                m_UniqueActions.Remove(action);
            }
        }

        /// <summary>
        /// Runs over a copy, so a callback may add or remove actions, itself included, without
        /// disturbing this run; such changes apply from the next expiry. An exception thrown by a
        /// callback stops the remaining ones and propagates to the caller.
        /// </summary>
        public void Execute(TimerInfoVO timeiInfoVo)
        {
            List<Action<TimerInfoVO>> actions = new List<Action<TimerInfoVO>>(m_UniqueActions);
            for (int i = 0; i < actions.Count; i++)
            {
                Action<TimerInfoVO> callback = actions[i];
                callback.Invoke(timeiInfoVo);
            }
        }
    }
}
