/*
 * A serialisable reference to a GameObject whose Call invokes Callback on that object's
 * ICallbackReciever component, and does nothing when the object is null or has no such component.
 */
using System;
using NordeDor.Framework.Callbacks;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours
{
    [Serializable]
    public class MonoCallback
    {
        public GameObject _GameObject;

        public void Call()
        {
            if (_GameObject != null && _GameObject.GetComponent<ICallbackReciever>()!=null)
            {
                _GameObject.GetComponent<ICallbackReciever>().Callback();
            }
        }
    }
}
