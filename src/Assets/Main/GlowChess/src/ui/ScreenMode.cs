/*
 * Board display mode: two-dimensional is 0 and three-dimensional is 1.
 */
namespace Assets.Main.GlowChess.src.ui
{
    public enum ScreenMode
    {
        TwoD = 0,
        ThreeD = 1
    }
}
