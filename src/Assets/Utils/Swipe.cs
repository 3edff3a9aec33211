/*
 * Swipe directions, with NotDetected as the zero default.
 */
namespace Assets.Utils {
    public enum Swipe {
        NotDetected,

        Up,

        Down,

        Left,

        Right
    }
}
