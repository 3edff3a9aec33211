/*
 * Claiming adds the amount to the static GameManager.Hints, without the preference save the
 * line-drawing boost does.
 */
using Main.Sudoku.Scripts;

namespace DefaultNamespace
{
    public class SudokuHelpBoost : IRewardBoost
    {
        public SudokuHelpBoost(int value)
        {
            Value = value;
        }

        public int Value { get; set; }
        public void Claim()
        {
            GameManager.Hints += Value;
        }
    }
}
