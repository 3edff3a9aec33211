/*
 * Plain data for a game: a numeric id, a name, a scene string and a ScreenItem held as
 * _BaseScreen.
 */
using Assets.Main.Common.src.Screen.engine;

namespace Assets.Main.Common.src.GameModels
{
    public class GameDefinition
    {
        public int _Id;
        public string _Name;
        public string _Scene;
        public ScreenItem _BaseScreen;
    }
}
