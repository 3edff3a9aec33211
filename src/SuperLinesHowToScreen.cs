/*
 * How-to screen whose Back shows a Basic-position interstitial and then fades back to the line
 * game's main menu.
 */
using Assets.Main.src.app.components;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.Screen.engine.Base;

public class SuperLinesHowToScreen : FadeableScreenView
{  
    public override void Back()
    {
        AdsHelper.Instance.Interstitial.Show(Assets.Ads.Models.Enums.InterestPosition.Basic);
        ScreenHolder.Instance.FadeScreen(ScreenIds.SuperLinesMainMenuScreen);
    }
}
