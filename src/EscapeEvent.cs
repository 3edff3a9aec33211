using UnityEngine;
using UnityEngine.Events;

// On a scene's root object (tagged SceneRoot): what the back key does in a scene whose screens are not held by the ScreenHolder.
public class EscapeEvent : MonoBehaviour
{
    public UnityEvent _OnEscape;

    public void OnEscapeClick()
    {
        _OnEscape.Invoke();
    }
}
