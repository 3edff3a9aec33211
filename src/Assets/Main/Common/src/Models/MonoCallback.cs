/*
 * Calls Callback on the ICallbackReciever component of an inspector-assigned GameObject, and does
 * nothing when the object or that component is missing.
 */
using Assets.Main.Common.src.MonoBehaviours;
using UnityEngine;

namespace Assets.Main.Common.src.Models
{
    [System.Serializable]
    public class MonoCallback {
        public GameObject _GameObject;

        public void Call() {
            if(_GameObject != null && _GameObject.GetComponent<ICallbackReciever>() != null) {
                _GameObject.GetComponent<ICallbackReciever>().Callback();
            }
        }
    }
}
