/*
 * A Strange view that re-raises each screen change it receives through a UnityEvent that can be
 * wired up in the Inspector.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using strange.extensions.mediation.impl;

namespace Assets.Nordedor.Framework.UnityComponents.Screen.engine
{
    public class ScreenChangeChecks : View
    {
        public ScreenChangeEvent _ScreenChangeListeners;

        public void OnScreenChange(ScreenItem item)
        {
            _ScreenChangeListeners.Invoke(item);
        }
    }
}
