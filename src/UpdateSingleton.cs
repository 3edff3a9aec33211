/*
 * Holds a lazily created, shared registry of per-frame callbacks and repeating timed callbacks,
 * and CoreUpdate must be called from outside each frame to run both. Each action is registered
 * only once. The dictionary records whether the action went to the plain update delegate (a null
 * value) or to the TimeoutEngine (its element), so Remove undoes the right one.
 */
using System;
using System.Collections.Generic;

internal class UpdateSingleton {
    private TimeoutEngine m_TimeoutEngine;
    private Action m_Update;
    private Dictionary<Action, TimeoutElement> m_UniqueActions;

    public UpdateSingleton() {
        m_UniqueActions = new Dictionary<Action, TimeoutElement>();
        m_TimeoutEngine = new TimeoutEngine();
    }

    private static UpdateSingleton m_Instance;

    public static UpdateSingleton Instance {
        get {
            if (m_Instance == null) {
                m_Instance = new UpdateSingleton();
            }

            return m_Instance;
        }
    }

    public void Add(Action function, float time) {
        // An action already registered in either form is ignored, so a later Add with a different
        // time has no effect.
        if (!m_UniqueActions.ContainsKey(function)) {
            TimeoutElement element = m_TimeoutEngine.Add(time, function, int.MaxValue);
            m_UniqueActions[function] = element;
        }
    }

    public void Add(Action function) {
        if (!m_UniqueActions.ContainsKey(function)) {
            m_Update += function;
            m_UniqueActions[function] = null;
        }
    }

    public void Remove(Action function) {
        if (m_UniqueActions.ContainsKey(function)) {
            TimeoutElement element = m_UniqueActions[function];
            // A null entry marks a plain per-frame action.
            if (element == null) {
                m_Update -= function;
            } else {
                m_TimeoutEngine.Remove(element);
            }

            m_UniqueActions.Remove(function);
        }
    }

    public void CoreUpdate() {
        if (m_Update != null) {
            // Plain per-frame actions run before timed ones within a frame.
            m_Update();
        }

        m_TimeoutEngine.Update();
    }
}
