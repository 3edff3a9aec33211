/*
 * Kinds of goal condition; only a games-played count is defined.
 */
namespace Assets.Main.Common.src.GameModels.Enums
{
    public enum GoalConditionType
    {
        GamesPlayed
    }
}
