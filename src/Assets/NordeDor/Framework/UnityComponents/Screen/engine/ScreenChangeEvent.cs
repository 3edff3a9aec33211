/*
 * A serializable UnityEvent carrying a ScreenItem, so screen-change listeners can be set up in the
 * Inspector.
 */
using System;
using Assets.Nordedor.Framework.UnityComponents.Screen.engine;
using UnityEngine.Events;

namespace Assets.Nordedor.Framework.UnityComponents.Screen.engine
{
    [Serializable]
    public class ScreenChangeEvent : UnityEvent<Assets.NordeDor.Unity.Framework.Screen.engine.ScreenItem>{}
}
