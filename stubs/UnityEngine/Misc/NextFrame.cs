// Stand-in for UnityEngine (Unity engine): internal helper that runs a callback on the next engine frame, as an
// SDK's asynchronous answer would arrive (used by the ads and store stand-ins).
using System;

namespace UnityEngine
{
    internal static class NextFrame
    {
        public static void Post(Action action)
        {
            if (action == null) return;
            Action handler = null;
            handler = () =>
            {
                Engine.FrameTick -= handler;
                action();
            };
            Engine.FrameTick += handler;
        }
    }
}
