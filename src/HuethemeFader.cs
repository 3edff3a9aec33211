/*
 * Tweens the hue, brightness and colour of a list of DynamicMaterial backgrounds and some extra
 * graphics toward a theme, using DOTween. Two FadeHue overloads do the work: one takes a hue for
 * the extra graphics, and the other takes a colour and a brightness. FadeBasedOnGameId maps a game
 * id to preset arguments for the colour overload. When automatic fading is on, enabling the
 * component reads the current game id from the shared GameModel state and applies that game's
 * theme.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using System;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class HueThemeFader : MonoBehaviour
{
    public List<DynamicMaterial> _BacgroundGraphics;
    public List<GameObject> _AditionalGraphics;
    public bool _AutomaticlyFadeBaseOnGameGame;
    public float _FadeTime = 1f;

    private void OnEnable()
    {
        if (_AutomaticlyFadeBaseOnGameGame)
        {
            // Any exception thrown while reading the game model or fading is caught and dropped,
            // so enabling the object goes on without a theme change.
            try
            {
                FadeBasedOnGameId(GameModel.Instance._GameState._CurrentGameId, _FadeTime);
            }
            catch (Exception)
            {
            }
        }
    }
    public void FadeHue(float hueValue, float aditionalItemshueValue = float.MaxValue, float fadeAnimationTime = float.MaxValue)
    {
        // float.MaxValue marks an omitted duration, so the fade falls back to _FadeTime, which is
        // 1 second by default; passing 0 or less sets the values at once with no tween.
        float _fadeAnimationTime = fadeAnimationTime == float.MaxValue? _FadeTime : fadeAnimationTime;
        foreach (var material in _BacgroundGraphics)
        {
            // After each hue tween ends, the material's own mask GUI mode is applied again through
            // SetMaskGui.
            if (_fadeAnimationTime > 0)
                DOTween.To(()=> material._Hue, x => material.SetHue(x), hueValue, _fadeAnimationTime).OnComplete(()=> material.SetMaskGui(material._MaskGuiMode));
            else
                material.SetHue(hueValue);
        }
        // Extra graphics change only when a hue is passed for them, and entries without a
        // DynamicMaterial component are skipped.
        if (aditionalItemshueValue != float.MaxValue && _AditionalGraphics.Any())
        {
            foreach (var item in _AditionalGraphics)
            {
                if (item.GetComponent<DynamicMaterial>())
                {
                    var material = item.GetComponent<DynamicMaterial>();
                    if (_fadeAnimationTime > 0)
                        DOTween.To(() => material._Hue, x => material.SetHue(x), aditionalItemshueValue, _fadeAnimationTime).OnComplete(() => material.SetMaskGui(material._MaskGuiMode));
                    else
                        material.SetHue(aditionalItemshueValue);
                }
            }
        }
    }
    public void FadeHue(float hueValue, Color aditionalItemsColorValue = default(Color), float britghnes = 0, float fadeAnimationTime = float.MaxValue)
    {
        float _fadeAnimationTime = fadeAnimationTime == float.MaxValue ? _FadeTime : fadeAnimationTime;
        foreach (var material in _BacgroundGraphics)
        {
            // Hue and brightness tween side by side over the same time, and only the brightness
            // tween reapplies the mask GUI mode when it finishes.
            if (_fadeAnimationTime > 0)
            {
                DOTween.To(() => material._Hue, x => material.SetHue(x), hueValue, _fadeAnimationTime);
                DOTween.To(() => material._Brightness, x => material.SetBrightness(x), britghnes, _fadeAnimationTime)
                    .OnComplete(() => material.SetMaskGui(material._MaskGuiMode));
            }
            else
            {
                material.SetHue(hueValue);
                material.SetBrightness(britghnes);
            }
                
        }
        // default(Color) is transparent black (0,0,0,0), so passing exactly that colour leaves the
        // extra graphics untouched.
        if (aditionalItemsColorValue != default(Color) && _AditionalGraphics.Any())
        {
            foreach (var item in _AditionalGraphics)
            {
                if (item != null && item.gameObject != null)
                {
                    // A DynamicMaterial takes priority. Otherwise an Image, or failing that a
                    // Text, is tweened with DOColor, and graphics with none of these are left as
                    // they are.
                    if (item.GetComponent<DynamicMaterial>())
                    {
                        var material = item.GetComponent<DynamicMaterial>();
                        if (_fadeAnimationTime > 0)
                            DOTween.To(() => material._Color, x => material.SetColor(x), aditionalItemsColorValue, _fadeAnimationTime);
                        else
                            material.SetColor(aditionalItemsColorValue);
                    }
                    else if (item.GetComponent<Image>())
                        item.GetComponent<Image>().DOColor(aditionalItemsColorValue, _fadeAnimationTime);
                    else if (item.GetComponent<Text>())
                        item.GetComponent<Text>().DOColor(aditionalItemsColorValue, _fadeAnimationTime);
                }
            }
        }
    }

    public void FadeBasedOnGameId(int gameId, float fadeAnimationTime = float.MaxValue)
    {
        // Ids 1 and 2 each have their own hue, colour and brightness. Any other id, including 0 or
        // a negative id, falls back to hue 0, brightness 0 and the last preset colour.
        switch (gameId)
        {
            case 1:
                FadeHue(0.4f, "#FFE07AFF".HexToColor(), -0.11f, fadeAnimationTime);
                break;
            case 2:
                FadeHue(-0.2f, "#EDC3FFFF".HexToColor(), 0, fadeAnimationTime);
                break;
            default:
                FadeHue(0, "#FFFFFFFF".HexToColor(), 0, fadeAnimationTime);
                break;
        }
    }
}
