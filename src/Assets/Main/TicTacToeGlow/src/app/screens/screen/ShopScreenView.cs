/*
 * Shop screen with two tabs, the shop grid and the daily bonus panel. Switching tabs squashes one
 * panel to zero height and then grows the other back. Init picks the tab from the second init
 * parameter, initialises the daily bonus panel, repositions the daily bonus grid row and lists
 * unlocked boosts as disabled buttons. For each consumable purchase, boost icons fly from the last
 * clicked UI element to the matching boost button, and each icon adds one use on arrival. Update
 * records that last clicked element.
 */
using Assets.Main.Common.src;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.screens.screen.ShopScreen;
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.External_Assets.Utils;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using DG.Tweening.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.ObjectPooling;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen
{
  public class ShopScreenView : FadeableGenericBackScreenView
  {
    public DailyBonusPanelScript _DailyBonusPanel;
    public BoostPanelScript _BoostPanel;
    public GridLayoutGroup _ShopPanel;
    public ScrollRect _Scroller;
    public Button _DailybonusButton;
    public Button _ShopButton;
    private ShopTab m_ActiveTab;
    /// <summary>
    /// Written by Update; while it is null the purchase callback starts icons from the screen's own
    /// transform.
    /// </summary>
    private Transform m_LastClick;

    public override void Back()
    {
      this.NavigateBack((Assets.NordeDor.Unity.Framework.Screen.engine.ScreenItem) null);
    }

    protected void Start()
    {
      Purchaser.Instance.BUY_CONSUMABLE_CALBACK.AddListener((Action<Reward>) (x => ShopScreenView.AddBoostCallback(this.m_LastClick ?? this.transform, this._BoostPanel, x, x.Value)));
    }

    public override void Init(object[] initParams)
    {
      base.Init(initParams);
      // A second init parameter is read as the ShopTab to open; otherwise the Shop tab is used.
      if (initParams.Length > 1)
        this.SelectTab((ShopTab) initParams[1]);
      else
        this.SelectTab(ShopTab.Shop);
      this._DailyBonusPanel.Init();
      this._Scroller.verticalNormalizedPosition = 1f;
      // Called after the panel's Init so _BonusAvaliable reflects the current timer state.
      this.ReorderItems(this._DailyBonusPanel._BonusAvaliable);
      foreach (BoostType key in GameModel.Instance._GameState._TicTacToeGameState._BoostTypesUnlocked)
      {
        GameObject gameObject = this._BoostPanel.AddBoost(key, (UnityEngine.Events.UnityAction) null, (Func<bool>) (() => false), new Vector3?());
        // Disabled so the listed boosts only display counts here.
        gameObject.GetComponent<Button>().interactable = false;
      }
    }

    public static void AddBoostCallback(Transform from, BoostPanelScript boostPanel, Reward rew, int value)
    {
      BoostType? nullable = rew.RewardType.ToBoostType();
      // Rewards that do not map to a boost type are ignored.
      if (!nullable.HasValue)
        return;
      BoostType boost = nullable.Value;
      BoostButtonScript boostButton = boostPanel.GetBoostGraphic(boost);
      // One icon per unit. For value 3, three icons fly, and the stored count rises by 1 as each
      // one lands, so the full +3 is reached only after all three arrive.
      for (int index = 0; index < value; ++index)
      {
        PoolablePointGraphic point = PoolableGameObjectFactory.GetInstance<PoolablePointGraphic>("Prefabs/PoolablePointGraphic");
        point._Graphic.GetComponent<Image>().preserveAspect = true;
        point.SetSize(new Vector2(120f, 120f)).SetSprite(DynamicSpritesHolder._Instance.GetBoostSprite(boost, true)).AddMoveFinishedCallback(new Action(() =>
        {
          GameModel.Instance._GameState._TicTacToeGameState._Boosts[boost]++;
          GameModel.Instance.Save();
          // Unity's object test also catches a button that has been destroyed while the icon was
          // in flight.
          if (!(bool) ((UnityEngine.Object) boostButton))
            return;
          boostButton._RemainingUses = GameModel.Instance._GameState._TicTacToeGameState._Boosts[boost];
        })).Move(from.position, !((UnityEngine.Object) boostButton != (UnityEngine.Object) null) ? boostPanel.transform.position : boostButton.transform.position);
        // Each icon shrinks from 120 to 70 units over 2 s while it moves.
        DOTween.To((DOGetter<Vector2>) (() => point.GetSize()), (DOSetter<Vector2>) (x => point.SetSize(x)), new Vector2(70f, 70f), 2f);
      }
      // This save runs before any icon lands; each increment is saved again in its own callback.
      GameModel.Instance.Save();
    }

    private void ReorderItems(bool dailyBonusActive)
    {
      // Searches every descendant by name; if no row has that name, the order is left alone.
      Transform transform = ((IEnumerable<Transform>) this._ShopPanel.GetComponentsInChildren<Transform>()).FirstOrDefault<Transform>((Func<Transform, bool>) (x => ((UnityEngine.Object) x.gameObject).name == "DailyBonusGridRow"));
      if (!((UnityEngine.Object) transform != (UnityEngine.Object) null))
        return;
      // The row goes to sibling index 4 when a bonus is offered and to index 2 otherwise.
      transform.SetSiblingIndex(!dailyBonusActive ? 2 : 4);
    }

    public void SelectTab(int tab)
    {
      this.SelectTab((ShopTab) tab);
    }

    public void SelectTab(ShopTab tab)
    {
      // Only Shop-to-DailyBonus and DailyBonus-to-Shop changes are animated; any other change just
      // records the new tab.
      if (this.m_ActiveTab == tab)
        return;
      if (this.m_ActiveTab == ShopTab.Shop && tab == ShopTab.DailyBonus)
        DOTween.Sequence().Append(this._ShopPanel.transform.DOScaleY(0.0f, 0.5f)).AppendCallback((TweenCallback) (() =>
        {
          // The button for the tab being opened is disabled, and the other tab's button is
          // enabled.
          this._ShopButton.interactable = true;
          this._DailybonusButton.interactable = false;
        })).Append(this._DailyBonusPanel.transform.DOScaleY(1f, 0.5f)).Play<Sequence>();
      if (this.m_ActiveTab == ShopTab.DailyBonus && tab == ShopTab.Shop)
        DOTween.Sequence().Append(this._DailyBonusPanel.transform.DOScaleY(0.0f, 0.5f)).AppendCallback((TweenCallback) (() =>
        {
          this._DailybonusButton.interactable = true;
          this._ShopButton.interactable = false;
        })).Append(this._ShopPanel.transform.DOScaleY(1f, 0.5f)).Play<Sequence>();
      this.m_ActiveTab = tab;
    }

    private void Update()
    {
      // Only on a left-button press while the event system has a selected object.
      if (!Input.GetMouseButtonDown(0) || !((UnityEngine.Object) EventSystem.current.currentSelectedGameObject != (UnityEngine.Object) null))
        return;
      this.m_LastClick = EventSystem.current.currentSelectedGameObject.transform;
      Log.Debug(this.m_LastClick.gameObject.name);
    }
  }
}
