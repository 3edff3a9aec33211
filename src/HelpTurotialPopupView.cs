/*
 * Opens the boost tutorial popup for the clicked boost, reading its type from the button's
 * BoostButtonScript.
 */
using Assets.Main.TicTacToeGlow.src.app.ui.Boosts;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;
using UnityEngine;

public class HelpTurotialPopupView : BasePopupScreen
{
  public void BoostClick(GameObject self)
  {
    BoostType boostType = self.GetComponent<BoostButtonScript>()._BoostType;
    ScreenHolder.Instance.ShowScreen(ScreenIds.BoostTutorialPopup, boostType);
  }
}
