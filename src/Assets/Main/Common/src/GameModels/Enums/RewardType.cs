/*
 * Reward kinds with explicit values; values 3 to 5 name specific boosts, and RandomBoost is 0.
 */
namespace Assets.Main.Common.src.GameModels.Enums
{
    public enum RewardType
    {
        RandomBoost = 0,
        Score = 1,
        Energy = 2,
        SpecificBoostRewind = 3,
        SpecificBoostInspector = 4,
        SpecificBoostBlackout = 5
    }
}
