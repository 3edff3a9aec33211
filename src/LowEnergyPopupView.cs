/*
 * Offers ways to get more campaign energy: two store products (energy_10 and energy_30), a
 * rewarded video, or switching to a custom single-player or multiplayer game. Start builds the two
 * shop items from Purchaser's localized product data. A successful purchase comes back through
 * BUY_CONSUMABLE_CALBACK into AddEnergy. The rewarded video callback only stores its outcome in
 * adResult. Update picks that up on a later frame, closes this popup, and 0.5 seconds later opens
 * a GenericPopup with the reward or failure message.
 */
using System;
using Assets.Main.src.app;
using Assets.Main.src.app.components;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.Main.TicTacToeGlow.src.game.leaderboard;
using Assets.Scripts.UI;
using Assets.Scripts.UI.Popup;
using Stores;
using Nordedor.Framework.UnityComponents;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class LowEnergyPopupView : Assets.NordeDor.Unity.Framework.Screen.engine.Base.BasePopupScreen
{
	public GenericShopItem _10EnergyButton;

	public GenericShopItem _30EnergyPopup;

	/// <summary>
	/// Null means no video outcome is waiting. True or false is the result that WatchVideoClick's
	/// callback recorded, and Update uses it once.
	/// </summary>
	public bool? adResult;

	protected void Start()
	{
		var product10 = Assets.External_Assets.Utils.Purchaser.Instance.GetProductInfo("energy_10");
		var product30 = Assets.External_Assets.Utils.Purchaser.Instance.GetProductInfo("energy_30");
		var item = new ShopItem
		{
			ProductDescription = product10.metadata.localizedDescription,
			ProductName = product10.metadata.localizedTitle.TrimParenthesisText(),
			ProductId = product10.definition.id,
			ProductPrice = product10.metadata.localizedPriceString,
			ProductIcon = DynamicSpritesHolder._Instance.GetEnergyIcon(),
			BuyAction = delegate() { this.BuyProduct(product10.definition.id); }
		};
		_10EnergyButton.Init(item);
		var item3 = new ShopItem
		{
			ProductDescription = product30.metadata.localizedDescription,
			ProductName = product30.metadata.localizedTitle.TrimParenthesisText(),
			ProductId = product30.definition.id,
			ProductPrice = product30.metadata.localizedPriceString,
			ProductIcon = DynamicSpritesHolder._Instance.GetEnergyIcon(),
			BuyAction = delegate() { this.BuyProduct(product30.definition.id); }
		};
		_30EnergyPopup.Init(item3);
		
	}

	private void Update()
	{
		// Both popup setups are built on every frame, but they are only used inside the HasValue
		// branch below.
		var genericPopupSetup = new GenericPopupSetup
		{
			Type = GenericPopupType.Ok,
			Caption = "Thank for watching",
			Description = "Your reward is 3 energy",
			ConfirmButtonCaption = "Claim!"
		};
		var genericPopupSetup2 = new GenericPopupSetup
		{
			Type = GenericPopupType.Ok,
			Caption = "Thank for watching",
			Description = "Sorry reward not completed",
			ConfirmButtonCaption = I2.Loc.ScriptLocalization.Butons.Cancel
		};

		if (adResult.HasValue)
		{
			// Copies the result and clears the field before doing anything else, so the
			// close-and-show flow runs only once per video.
			var result = adResult;

			adResult = null;

			Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
			
			// The 0.5 second delay lets CloseLastPopup finish before the GenericPopup is shown.
			TimeoutSingleton.Add(0.5f, delegate {
				var genericPopup = Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen<GenericPopup>(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.GenericPopup, Array.Empty<object>());
				if (result.Value)
				{
					Log.Debug("Add reward and save");
					// Energy is not added here. AddOnce adds 3 Campaing energy the next time
					// SIGNAL_REWARDED_AD_FINISHED fires, and _TriggerReward is set to true
					// alongside it.
					AdsSignalDispatcher.SIGNAL_REWARDED_AD_FINISHED.AddOnce(delegate {
						MonoEnegrySystem.AddEnergy(Nordedor.Framework.UnityComponents.EnergySystems.EnergySystemType.Campaing, 3);
					});

					AdsSignalDispatcher._TriggerReward = true;
					genericPopupSetup.Setup(genericPopup);
						
				}
				else
				{
					genericPopupSetup2.Setup(genericPopup);
				}
			}, 0); 

		}
	}

	/// <summary>
	/// The one-time callback is registered before the purchase starts, so the result of this
	/// purchase has a listener.
	/// </summary>
	private void BuyProduct(string productId)
	{
		Assets.External_Assets.Utils.Purchaser.Instance.BUY_CONSUMABLE_CALBACK.AddOnce(AddEnergy);
		Assets.External_Assets.Utils.Purchaser.Instance.BuyProductID(productId);
	}

	/// <summary>
	/// Only rewards of type Energy add energy, by rew.Value, to the Campaing system. Any other
	/// reward type is ignored.
	/// </summary>
	public void AddEnergy(Reward rew)
	{
		if (rew.RewardType == Assets.Main.Common.src.GameModels.Enums.RewardType.Energy)
		{
			MonoEnegrySystem.AddEnergy(Nordedor.Framework.UnityComponents.EnergySystems.EnergySystemType.Campaing, rew.Value);
		}
	}

	public void WatchVideoClick()
	{
		// Show returns false when no video could be shown. In that case the callback is not
		// expected, and the "no videos" popup replaces this one.
		var isShown = AdsHelper.Instance.RewardedVideo.Show(delegate (bool showed)
		{
			adResult = showed;
		});
		if (!isShown)
        {
			Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
			var genericPopupSetup = new GenericPopupSetup
			{
				Type = GenericPopupType.Ok,
				Caption = "",
				Description = I2.Loc.ScriptLocalization.Sorry_no_videos_avaliable_now,
				ConfirmButtonCaption = I2.Loc.ScriptLocalization.Butons.Leave
			};
			var genericPopup = Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.ShowScreen<GenericPopup>(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.GenericPopup, Array.Empty<object>());
			genericPopupSetup.Setup(genericPopup);
		}
	}

	/// <summary>
	/// Closes this popup and fades to the custom single-player screen, passing SagaCampaignScreen
	/// as its init parameter.
	/// </summary>
	public void CustomGameClick()
	{
		Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
		Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.FadeScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.CustomSinglePlayerScreen, new object[] { Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.SagaCampaignScreen });
	}

	public void MultiplayerClick()
	{
		Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
		Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.FadeScreen(Assets.NordeDor.Unity.Framework.Screen.engine.ScreenIds.MultiplayerLobyScreen, Array.Empty<object>());
	}
}
