/*
 * Handles the remove-ads purchase. It records the ad removal, then schedules a reward popup that
 * grants boost items. The bonus is scheduled on every call to ProcessPurchase.
 */
using I2.Loc;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;

namespace Assets.External_Assets.Utils.BuyActions
{
	[CreateAssetMenu ( fileName = "RemoveAdsBuy", menuName = "Shop/BuyActions/RemoveAdsBuy", order = 1 )]
	public class RemoveAdsBuyAction : Nordedor.Framework.UnityComponents.Shop.BuyAction
    {
	    public override void ProcessPurchase(Nordedor.Framework.UnityComponents.Shop.ShopProduct product) 
	    {
		    Purchaser.RemoveAdsBought();
		    // The bonus runs one second later through TimeoutSingleton rather than inside this
		    // call.
		    TimeoutSingleton.Add(1f, FirstPurchaseBonus);
	    }

	    public void FirstPurchaseBonus()
		{
			// The popup receives two arguments in order. The first is a list of three rewards:
			// Inspector, Rewind and Blackout boosts, each of value 2 with a localized name. The
			// second is the localized first-purchase caption.
			Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.RewardPopup, new object[]{new System.Collections.Generic.List<Reward>(){new Reward(){RewardType = Assets.Main.Common.src.GameModels.Enums.RewardType.SpecificBoostInspector, Name = ScriptLocalization.Inspector_Boost, Value=2},new Reward(){RewardType = Assets.Main.Common.src.GameModels.Enums.RewardType.SpecificBoostRewind, Name = ScriptLocalization.Rewind_Boost, Value=2},new Reward(){RewardType = Assets.Main.Common.src.GameModels.Enums.RewardType.SpecificBoostBlackout, Name = ScriptLocalization.BlackOut_Boost, Value=2}}, ScriptLocalization.Captions.Captions_FirstPurchaseBonus});
	    }

    }
}
