/*
 * Swipe directions, with NotDetected meaning no swipe was recognised.
 */
using UnityEngine;

namespace Assets.Main.Common.src.Framework
{
    public enum Swipe
    {
        NotDetected,
        Up,
        Down,
        Left,
        Right
    }
}
