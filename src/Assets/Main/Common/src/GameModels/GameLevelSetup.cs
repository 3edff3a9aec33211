/*
 * Groups an AI flag and a mission number with a level definition of any LevelDefBaseVo subtype.
 */
namespace Assets.Main.Common.src.GameModels
{
    public class GameLevelSetup<T>  where T: LevelDefBaseVo
    {
        public bool _AiPlay;
        public int _Mission;
        public T _LevelDefinition;
    }
}
