/*
 * A Strange signal carrying the ScreenItem that was changed to.
 */
using strange.extensions.signal.impl;

namespace Assets.NordeDor.Unity.Framework.Screen.engine
{
    public class ScreenChangeSingal : Signal<ScreenItem>
    {
    }
}
