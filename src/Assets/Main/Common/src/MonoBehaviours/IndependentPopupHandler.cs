/*
 * Keeps one persistent MonoBehaviour that spawns popups, notifications, tooltips and buttons onto
 * the object tagged MainCanvas, outside the screen stack. The instance is found lazily by a scene
 * search and survives scene loads. Tooltips, confirm dialogs and promo buttons are recorded in
 * _AliveIndependentPopups so that ClearAlive or HideGamePromoButton can destroy them, and boolean
 * flags record which one-off items are showing. Notifications slide in, wait, slide out and
 * destroy themselves through tweens and a timeout. Static helpers chain a GenericPopup through a
 * rewarded-video request to a result popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.Utils.TimeManazment;
using Assets.Main.TicTacToeGlow.src.app.screens.popup.Statistics;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.LeaderboardScreen.Achievments;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.MainMenuScreens;
using Assets.External_Assets.Utils;
using Assets.Main.Common.src.Popup;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.Main.Common.src.UI;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.popup;
using Assets.Scripts.UI.Popup;
using DG.Tweening;
using I2.Loc;
using Main.src.app.screens.popup.purchasePopups;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.UI;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.Common.src.MonoBehaviours {
public class IndependentPopupHandler : MonoBehaviour {
	private static IndependentPopupHandler m_instance;
	/// <summary>
	/// The first access searches the scene and caches the result; while nothing is found, every
	/// access searches again.
	/// </summary>
	public static IndependentPopupHandler _Instance {
		get {
			return m_instance ?? (m_instance = FindObjectOfType<IndependentPopupHandler>());
		}
	}

	/// <summary>
	/// Entries can be destroyed elsewhere, which is why lookups and ClearAlive skip null entries.
	/// </summary>
	public List<GameObject> _AliveIndependentPopups = new List<GameObject>();

	public GameObject _SelectGamePopupPrefab;
	public GameObject _AchievmentNotificationPrefab;
	public GameObject _LeagueRoundEndedNotificationPrefab;
	public GameObject _ToottipPrefab;
	public GameObject _DailyBonusButton;
	public GameObject _ConfirmExitDialog;
	public GameObject _GamePromoButton;

	/// <summary>
	/// Set when the button is created and not reset here, so only the first ShowDailyBonus creates
	/// a button.
	/// </summary>
	public bool _DailyBonusButtonVisible;
	public bool _LeagueNotificationTriggered;
	public bool _GamePromoButtonVisible;
	public bool _ConfirmDialogVisible;

	void Awake() {
		// Keeps the list and flags alive across scene loads.
		DontDestroyOnLoad(transform.gameObject);
	}

	public T GetAliveIndependetpopup<T>() where T : MonoBehaviour {
		// Returns the first live entry that carries a T component, or null when there is none.
		var popup = _AliveIndependentPopups.FirstOrDefault(x => x != null && x.GetComponent<T>() != null);
		return popup == null ? null : popup.GetComponent<T>();
	}

    public void ShowGameSelectPopup() {
        var canvas = GameObject.FindGameObjectWithTag("MainCanvas");

        var selectPopupGameObject = Instantiate(_SelectGamePopupPrefab);
        // The popup stays inactive until it is parented and stretched, and its background is
        // rendered before activation.
        selectPopupGameObject.gameObject.Deactivate();
        SetPosition(selectPopupGameObject, canvas);

        var selectGamePopup = selectPopupGameObject.GetComponent<GameSelectPopupView>();
        selectGamePopup.RenderBackground();
        selectGamePopup.gameObject.Activate();
        selectGamePopup.Init();
        selectGamePopup.FadeIn();
    }

    // The options popup over a scene whose screens the ScreenHolder doesn't hold.
    public void ShowOptions() {
        var canvas = GameObject.FindGameObjectWithTag("MainCanvas");

        // The prefab is loaded from Resources on every call, using the screen id as its path.
        var optionsGameObject = Instantiate(Resources.Load<GameObject>(ScreenIds.OptionsPopup._ScreenId));
        optionsGameObject.Deactivate();
        SetPosition(optionsGameObject, canvas);

        var optionsPopup = optionsGameObject.GetComponent<ScreenView>();
        optionsPopup.RenderBackground();
        optionsPopup.gameObject.Activate();
        optionsPopup.Init();
        optionsPopup.FadeIn();
    }

    /// <summary>
    /// Parents the object to the canvas and zeroes its offsets, so it fills the canvas when its
    /// anchors stretch; the world position set last overrides the local position set before it.
    /// </summary>
    static void SetPosition(GameObject interest, GameObject canvas) {
        interest.transform.SetParent(canvas.transform);
        interest.transform.localScale = Vector3.one;
        interest.transform.localPosition = Vector3.zero;
        interest.transform.position = Vector3.zero;

        RectTransform selectPosition = interest.transform.GetComponent<RectTransform>();
        selectPosition.offsetMin = Vector2.zero;
        selectPosition.offsetMax = Vector2.zero;
    }

	public void TriggerAchievementNotification(Achievement achievement) {
		var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
		var achievementObject = Instantiate(_AchievmentNotificationPrefab, Vector3.zero, Quaternion.identity, canvas.transform);
		achievementObject.transform.localScale = Vector3.one;
		achievementObject.gameObject.Activate();
		achievementObject.GetComponent<AchievementNotificationScript>().SetAchievemnet(achievement);
		ShowNotification(achievementObject);
	}

	public void TriggerLeagueEndedNotification() {
		var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
		var notification = Instantiate(_LeagueRoundEndedNotificationPrefab, canvas.transform);
		notification.transform.localScale = Vector3.one;
		// Swiping is turned off while the notification is up and turned back on in the click
		// handler below.
		if (PlayerAndNavigationPanelScript._Instance) {
			PlayerAndNavigationPanelScript._Instance.CaptureSwiping(false);
		}
		notification.gameObject.Activate();

		notification.GetComponent<Button>().onClick.AddListener(() => {
			// Navigates to the leaderboard only while the ScreenHolder is active.
			if (ScreenHolder.Instance._Active) {
				ScreenHolder.Instance.ShowScreen(ScreenIds.LeaderboardScreen, ScreenIds.MainMenuScreen);
			}
			if (PlayerAndNavigationPanelScript._Instance) {
				PlayerAndNavigationPanelScript._Instance.CaptureSwiping(true);
			}
			if (notification.gameObject != null) {
				Destroy(notification.gameObject);
			}
		});
		ShowNotification(notification);
		_LeagueNotificationTriggered = true;
	}

	/// <summary>
	/// Slides from anchored y 0 to -114 over 1.2 s, waits 4 s, slides back over 1 s and then
	/// destroys the object, about 6.2 s in all.
	/// </summary>
	public void ShowNotification(GameObject notifiaction) {
		// Set to hidden position and show it
		notifiaction.transform.GetComponent<RectTransform>().anchoredPosition = Vector2.zero;
		notifiaction.transform.GetComponent<RectTransform>().DOAnchorPosY(-114, 1.2f).OnComplete(() => {
			//Schedule hiding of notification
			TimeoutSingleton.Add(4, () => {
				if (notifiaction.gameObject != null) {
					notifiaction.transform.GetComponent<RectTransform>().DOAnchorPosY(0, 1).OnComplete(() => {
						if (notifiaction.gameObject != null) {
							Destroy(notifiaction.gameObject);
						}
					});
				}
			});
		});
	}

	public void ShowToolTip(Transform target, string caption, string text, Vector2 size, bool? flip = null, float time = 0) {
		var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
		var tooltip = Instantiate(_ToottipPrefab, canvas.transform);
		tooltip.transform.localScale = Vector3.one;
		var tooltipComponent = tooltip.GetComponent<TootltipPopupScript>();
		tooltipComponent.SetTarget(target);
		if (time > 0) {
			tooltipComponent.SetTime(time);
		}

		// The z distance puts the viewport conversion at the target's depth.
		var distance = (target.position - Camera.main.transform.position).z;
		// The right screen edge in world x, divided by the canvas scale.
		var border = Camera.main.ViewportToWorldPoint(new Vector3(1, 0, distance)).x / ScreenSizeHelper.GetCanvasScale().x;
		// An explicit flip wins; otherwise the tooltip flips when it would pass the right edge.
		// With a border of 400, a target x of 300 and a width of 150, 450>400, so it flips.
		var flipX = flip != null ? flip.Value : target.position.x + size.x > border;
		tooltipComponent.ShowTooltip(caption, text, size, flipX);
		_AliveIndependentPopups.Add(tooltip);
	}

	public void ShowDailyBonus() {
		if (!_DailyBonusButtonVisible) {
			var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
			var dailyBonus = Instantiate(_DailyBonusButton);
			dailyBonus.transform.SetParent(canvas.transform);
			dailyBonus.transform.localScale = Vector3.one;
			// A fixed local position on the canvas.
			dailyBonus.transform.localPosition = new Vector3(-170, -390, -20);
			_DailyBonusButtonVisible = true;
		}
	}

	public void ShowConfirmExitDialog(Action leaveAction, string description = "") {
		var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
		var dialogObject = Instantiate(_ConfirmExitDialog);
        var dialogComponent = dialogObject.GetComponent<LeaveConfirmPopupView>();
		dialogComponent.transform.SetParent(canvas.transform);
		dialogComponent.SetLeaveAction(leaveAction);
		// An empty description keeps the prefab's own text.
		if (!string.IsNullOrEmpty(description)) {
			dialogComponent.SetDescription(description);
		}
		dialogComponent.Show();
		// Within this class only ClearAlive resets this flag.
		_ConfirmDialogVisible = true;
		_AliveIndependentPopups.Add(dialogComponent.gameObject);
	}

	/// <summary>
	/// float.MaxValue means "use the default position (183,325)"; only localPosX is checked, so a y
	/// given without an x is ignored.
	/// </summary>
	public void ShowGamePromoButton(int gameId, float localPosX=float.MaxValue, float localPoxY=float.MaxValue) {
		var canvas = GameObject.FindGameObjectWithTag("MainCanvas");
		var promoObject = Instantiate(_GamePromoButton);
		var promoComponent = promoObject.GetComponent<PromoButtonScript>();
		promoComponent.transform.SetParent(canvas.transform);
		if (localPosX != float.MaxValue){
			promoComponent.transform.localPosition = new Vector3(localPosX, localPoxY, -75);
		}else{
			promoComponent.transform.localPosition = new Vector3(183, 325, -75);
		}
		promoComponent.SetPromo(gameId, DynamicSpritesHolder._Instance.GetGameIcon(gameId), 0.4f, -0.11f);

		promoComponent.GAME_CHANGE_CLICK.AddListener(() => {
			GameModel.Instance._GameState._SuperLinesGameState._PromoClicked = true;
			GameModel.Instance._GameState._SuperLinesGameState._ExitPromoDiplayed = true;
		});
		promoComponent.PROMO_CLICK.AddListener(() => {
			// Clears the flag but leaves the object in the list, so HideGamePromoButton then does
			// nothing and only ClearAlive removes it.
			_GamePromoButtonVisible = false;
		});

		_AliveIndependentPopups.Add(promoComponent.gameObject);
		_GamePromoButtonVisible = true;
		promoComponent.Display();
	}

	public void HideGamePromoButton() {
		if (_GamePromoButtonVisible) {
			var promo = GetAliveIndependetpopup<PromoButtonScript>();
			if (promo) {
				_AliveIndependentPopups.Remove(promo.gameObject);
				Destroy(promo.gameObject);
			}
			_GamePromoButtonVisible = false;
		}
	}

	public void ClearAlive() {
		_GamePromoButtonVisible = false;
		_ConfirmDialogVisible = false;
		// Destroys every live entry and then empties the list, including entries that were already
		// null.
		_AliveIndependentPopups.Where(x => x != null).ToList().ForEach(Destroy);
		_AliveIndependentPopups.Clear();
	}

	public static void ShowGenericVideoRewardPopups(GenericPopupSetup watchPopupSetup, Action succesfull, GenericPopupSetup finishedPopupSetup, GenericPopupSetup notFinishedPopupSetup, string noVideosAvaliable = "Sorry no videos avliable now", string laterButton = "Later") {
		// The popup returned here is not used.
		var popup = GenericPopup(watchPopupSetup, succesfull, finishedPopupSetup, notFinishedPopupSetup, noVideosAvaliable, laterButton);
	}

	public static void ShowGenericVideoOrBuyRewardPopups(GenericPopupSetup watchPopupSetup, Action succesfullVideo, GenericPopupSetup finishedPopupSetup, GenericPopupSetup notFinishedPopupSetup, Action buyAction, string noVideosAvaliable = "Sorry no videos avliable now", string laterButton = "Later") {
		var popup = GenericPopup(watchPopupSetup, succesfullVideo, finishedPopupSetup, notFinishedPopupSetup, noVideosAvaliable, laterButton);
		// The second confirm button runs buyAction.
		popup.SetSecondConfirmAction(buyAction.Invoke);
	}

	static GenericPopup GenericPopup(GenericPopupSetup watchPopupSetup, Action succesfullVideo, GenericPopupSetup finishedPopupSetup, GenericPopupSetup notFinishedPopupSetup, string noVideosAvaliable, string laterButton) {
		var popup = ScreenHolder.Instance.ShowScreen<GenericPopup>(ScreenIds.GenericPopup);
		watchPopupSetup.Setup(popup);

		popup.SetConfirmAction(() => {
			// Show returns false when no video can be played; the callback gets whether the video
			// was shown to the end.
			if (!AdsHelper.Instance.RewardedVideo.Show((showed) =>
			{
                // Closes the watch popup and opens the result popup 0.5 s later.
                ScreenHolder.Instance.CloseLastPopup();
				TimeoutSingleton.Add(0.5f, () => {
					var resultPopup = ScreenHolder.Instance.ShowScreen<GenericPopup>(ScreenIds.GenericPopup);
					if (showed) {
						Log.Debug("Add reward and save");
						// The success action is subscribed once to the rewarded-ad finished
						// signal, and _TriggerReward is set alongside it.
						AdsSignalDispatcher.SIGNAL_REWARDED_AD_FINISHED.AddOnce(succesfullVideo);
						AdsSignalDispatcher._TriggerReward = true;
						finishedPopupSetup.Setup(resultPopup);
					}
					else {
						notFinishedPopupSetup.Setup(resultPopup);
					}
				}, 0);
			})) {
				popup.Description.text = noVideosAvaliable;
				popup.SetConfirmButtonCaption(laterButton);
				// Turns the popup into a notice, and after 0.2 s its confirm button only closes
				// it; until then, confirm still makes the video request again.
				TimeoutSingleton.Add(0.2f, () => {
					popup.SetConfirmAction(() => {
						ScreenHolder.Instance.CloseLastPopup();
					});
				}, 0);
			}
		});
		return popup;
	}
}
}
