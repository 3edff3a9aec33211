/*
 * Unity PropertyAttribute that only stores its constructor string in Varname; GoalRewards passes
 * "RewardType", a field name of Reward.
 */
using UnityEngine;

namespace Assets.Main.Common.src.GameModels
{
    public class ArrayElementTitleAttribute : PropertyAttribute
    {
        public string Varname;


        public ArrayElementTitleAttribute(string ElementTitleVar)
        {
            Varname = ElementTitleVar;
        }

    }

}
