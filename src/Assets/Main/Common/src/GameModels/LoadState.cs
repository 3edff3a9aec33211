/*
 * Static holder for a shared screen item, kept in _LoadScreen.
 */
namespace Assets.Main.Common.src.GameModels
{
    public static class LoadState
    {
        public static Assets.NordeDor.Unity.Framework.Screen.engine.ScreenItem _LoadScreen; 
    }
}
