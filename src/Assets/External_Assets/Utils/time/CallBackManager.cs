/*
 * Runs registered actions from one MonoBehaviour's Update: plain per-frame actions through a
 * multicast delegate, interval actions through one TimeoutEngine, and delayed or repeating
 * callbacks through a second. m_UniqueActions keys both kinds of update action, so each delegate
 * is registered at most once and RemoveUpdate can tell which store holds it. Registration needs
 * Awake to have run first, because the dictionary and both engines are created there.
 */
using System;
using System.Collections.Generic;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.External_Assets.Utils.time {
	public class CallBackManager : MonoBehaviour {
		public static CallBackManager Instance;

		private TimeoutEngine m_TimeoutEngineUpdate;
		private TimeoutEngine m_TimeoutEngineTimeOut;

		private Action m_Update;
		/// <summary>
		/// RemoveUpdate treats a stored element whose _CallBack is null as a plain per-frame entry,
		/// and any other element as a timed one.
		/// </summary>
		private Dictionary<Action, TimeoutElement> m_UniqueActions;

		void Awake() {
			Instance = this;
			m_UniqueActions = new Dictionary<Action, TimeoutElement>();
			m_TimeoutEngineUpdate = new TimeoutEngine();
			m_TimeoutEngineTimeOut = new TimeoutEngine();
		}

		public void AddUpdate(Action function) {
			if (!m_UniqueActions.ContainsKey(function)) {
				m_Update += function;
				m_UniqueActions[function] = new TimeoutElement();
			}
		}

		public void AddUpdate(Action function, float time) {
			if (!m_UniqueActions.ContainsKey(function)) {
				m_UniqueActions[function] = m_TimeoutEngineUpdate.Add(time, function, int.MaxValue);
			}
		}

		public void RemoveUpdate(Action function) {
			if (m_UniqueActions.ContainsKey(function)) {
				var elem = m_UniqueActions[function];
				if (elem._CallBack == null) {
					m_Update -= function;
				} else {
					m_TimeoutEngineUpdate.Remove(elem);
				}
				m_UniqueActions.Remove(function);
			}
		}

		public TimeoutElement AddCallBack(float delay, Action callBack, int repeatTimes = 0) {
			return m_TimeoutEngineTimeOut.Add(delay, callBack, repeatTimes);
		}

		public void RemoveCallBack(TimeoutElement timeoutElement) {
			m_TimeoutEngineTimeOut.Remove(timeoutElement);
		}

		void Update() {
			if (m_Update != null) {
				m_Update();
			}
			m_TimeoutEngineUpdate.Update();
			m_TimeoutEngineTimeOut.Update();
		}
	}
}
