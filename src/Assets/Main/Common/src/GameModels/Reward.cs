/*
 * Serializable reward entry with an id, an integer value, a name and a RewardType.
 */
using System;
using Assets.Main.Common.src.GameModels.Enums;

namespace Assets.Main.Common.src.GameModels
{
    [Serializable]
    public class Reward
    {
        public int Id;
        public int Value;
        public string Name;
        public RewardType RewardType;
    }
}
