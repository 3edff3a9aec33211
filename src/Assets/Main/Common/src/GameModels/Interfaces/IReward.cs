/*
 * Contract for a reward with a settable integer value and a name.
 */
namespace Assets.Main.Common.src.GameModels.Interfaces
{
    public interface IReward
    {
        int Value
        {
            get;
            set;
        }

        string Name
        {
            get;
            set;
        }
    }
}
