/*
 * Claiming passes the stored amount to GameState.hint's ChangeValue; nothing is written to
 * preferences here.
 */
namespace DefaultNamespace
{
    public class HexPuzzleHintBoost : IRewardBoost
    {
        public HexPuzzleHintBoost(int value)
        {
            Value = value;
        }

        public int Value { get; set; }
        public void Claim()
        {
            GameState.hint.ChangeValue(Value);
        }
    }
}
