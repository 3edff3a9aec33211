/*
 * Keeps a hub of named events. Listeners are registered under string keys, each key owns one
 * UnityEvent, and TriggerEvent invokes every listener of that key. The static accessor finds the
 * scene's EventManager lazily and initializes its dictionary on first use, so AddListener and
 * TriggerEvent need one in the scene. RemoveListener does nothing until the accessor has already
 * found one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.External_Assets.Utils.components {
public class EventManager : MonoBehaviour {
    private Dictionary<string, UnityEvent> m_eventDictionary;

    private static EventManager _instance;

    public static EventManager _Instance {
        get {
            // Once the instance is found, it is returned from the cache without searching the
            // scene.
            if (_instance) return _instance;

            _instance = FindObjectOfType<EventManager>();

            if (!_instance) {
                Debug.LogError("No Event Manager found");
            } else {
                // Init leaves an existing dictionary in place, so a repeated lookup does not drop
                // registered listeners.
                _instance.Init();
            }

            return _instance;
        }
    }

    void Init() {
        if (m_eventDictionary == null) {
            m_eventDictionary = new Dictionary<string, UnityEvent>();
        }
    }

    public static void AddListener(string eventName, UnityAction listener) {
        UnityEvent thisEvent = null;
        if (_Instance.m_eventDictionary.TryGetValue(eventName, out thisEvent)) {
            thisEvent.AddListener(listener);
        } else {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            _Instance.m_eventDictionary.Add(eventName, thisEvent);
        }
    }

    public static void RemoveListener(string eventName, UnityAction listener) {
        if (_instance == null) {
            return;
        }

        UnityEvent thisEvent = null;
        if (_Instance.m_eventDictionary.TryGetValue(eventName, out thisEvent)) {
            thisEvent.RemoveListener(listener);
        }
    }

    public static void TriggerEvent(string eventName) {
        UnityEvent thisEvent = null;
        // A name that never had a listener added is ignored silently.
        if (_Instance.m_eventDictionary.TryGetValue(eventName, out thisEvent)) {
            thisEvent.Invoke();
        }
    }
}
}
