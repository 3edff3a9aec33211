/*
 * Reward popup that reads a List<Reward> from its first init parameter and a caption string from
 * its second, then passes the rewards to _RewardBox. Missing parameters leave the rewards empty
 * and the caption unchanged.
 */
using System.Collections.Generic;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Nordedor.Framework.UnityComponents.Goals;
using UnityEngine;
using UnityEngine.UI;

public class RewardPopupView : BasePopupScreen
{
    public RewardBoxPanel _RewardBox;
    public Text _Caption;

    public override void Init(object[] initParams)
    {
        base.Init(initParams);
        var rewards = new List<Reward>();
        if (initParams.Length > 0)
        {
            var tempRewrad = (List<Reward>)initParams[0];
            rewards.AddRange(tempRewrad);
        }

        if (initParams.Length > 1)
        {
            _Caption.text = (string) initParams[1];
        }

        _RewardBox.Init(rewards);
    }
}
