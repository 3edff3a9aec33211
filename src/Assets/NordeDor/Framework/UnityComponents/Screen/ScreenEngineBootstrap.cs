/*
 * Creates and starts the screen engine's StrangeIoC context with automatic mapping on Awake,
 * before its views register with it.
 */
using strange.extensions.context.impl;
using Assets.Nordedor.Framework.UnityComponents.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine;

namespace Assets.Nordedor.Framework.UnityComponents.Screen
{
    public class ScreenEngineBootstrap : ContextView
    {
        void Awake()
        {
            context = new ScreenEngineContext(this, true);
            context.Start();
        }
    }
}
