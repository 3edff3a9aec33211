/*
 * Animates the DynamicMaterial on the same object with two independent timed loops, one driving
 * brightness and one sweeping a shine across the image. Each loop has its own
 * ProgressTWithSequence, configured in Refresh from the repeat and delay fields. Update2 advances
 * both, turns their progress into offsets and writes these through DynamicMaterial's setters
 * without changing its stored base values. OnEnable finds the DynamicMaterial and creates the
 * helpers before Refresh, which Update2 depends on.
 */
using DG.Tweening;
using DG.Tweening.Core;
using strange.extensions.signal.impl;
using System;

using UnityEngine;
using Assets.External_Assets.DORDELIX;
using Assets.External_Assets.DORDELIX.core;
using Assets.External_Assets.Utils.time;
using Nordedor.Framework.Utils.Helpers;
using Assets.Main.EditorAtributes;

[RequireComponent(typeof(DynamicMaterial))]
public partial class DynamicMaterialAnimator : UpdateInEditor, IInspectable
{
    /// <summary>
    /// Dispatched once per Refresh, at the first Update2 in which every enabled animation has
    /// completed; with both animations off it fires on the first update.
    /// </summary>
    public Signal SIGNAL_COMPLTED = new Signal();

    [Header("Brigthness Anim")]
    public bool _AutoAnimationBrightness;

    public ANIMATION_TYPE _BrightnessType;

    public bool _CustomBrightness;

    [ConditionalHide("_CustomBrightness", true)]
    public AnimationCurve _CustomCurve;

    public bool _BrightnessM;

    public Vector2 _BrightnessOverride;

    [Range(0.025f, 3f)]
    public float _SpeedBrightness = 1f;

    public int _RepeatsBrightness = -1;

    public float _FirstDelayBrightness;

    public float _DelayBrightness;

    public int _RepeatSequenceBrightness;

    public float _TimesSequenceDelayBrightness;

    [Header("Shiny Anim")]
    public bool _AutoAnimationShiny;

    [Range(0f, 1f)]
    public float _LightSize = 0.25f;

    [Range(0f, 5f)]
    public float _Intensity = 1f;

    [Range(-1f, 1f)]
    public float _OnlyLight;

    [Range(-1f, 1f)]
    public float _LightBump = 0.18f;

    [Range(1.5f, -1.5f)]
    public float _Distortion;

    [Range(0f, 3f)]
    public int _ShinyType;

    public bool _AnimateColor;

    public Color _ColorShiny;

    public Color _ColorShiny2;

    public Vector2 _ShinyOverride;

    public Texture2D _OverrideShinyType;

    [Range(0.025f, 3f)]
    public float _SpeedShiny = 1f;

    public int _RepeatsShiny = -1;

    public float _FirstDelayShiny;

    public float _DelayShiny;

    public int _RepeatSequenceShiny;

    public float _TimesSequenDelayceShiny;

    /// <summary>
    /// Guards the single dispatch; Refresh clears it so the signal can fire again after a reset.
    /// </summary>
    private bool m_allAnimationCompletedDispatch;

    /// <summary>
    /// 0 never clears the offset, 1 clears it once the sequence completes, and 2 clears it whenever
    /// the sequence reports it is not progressing.
    /// </summary>
    [Header("Set Default(0-None,1-Completed,2-Delay)")]
    [Range(0f, 2f)]
    public int _DefautltType = 2;

    private DynamicMaterial m_DynamicMaterial;

    private ProgressTWithSequence m_BrightnessSequence;

    private ProgressTWithSequence m_ShinySequence;

    private ShinyWrapper m_ShinyWrapper;

    private float m_AddBrightness;

    private float m_AddDistortion;

    private bool m_CompletedBrightness;

    private bool m_CompletedShiny;

    /// <summary>
    /// Sets defaults for fields kept in the other part of this partial class: a brightness range of
    /// 0 to 1, white shine colours and a shine sweep from 1.55 to -1.5.
    /// </summary>
    public DynamicMaterialAnimator()
    {
        _BrightnessOverride = new Vector2(0f, 1f);
        _ColorShiny = new Color(1f, 1f, 1f, 1f);
        _ColorShiny2 = new Color(1f, 1f, 1f, 1f);
        _ShinyOverride = new Vector2(1.55f, -1.5f);
    }

    protected override void Update2()
    {
        float deltaTime = GetDeltaTime();
        if (_AutoAnimationBrightness && !m_CompletedBrightness)
        {
            // The first argument is the delta divided by _SpeedBrightness, so a speed of 2 feeds
            // half the time and a larger value slows the cycle.
            float brightnessProgress = m_BrightnessSequence.Update(deltaTime / _SpeedBrightness, deltaTime);
            bool brightnessCompleted = m_BrightnessSequence.IsCompleted();
            if ((_DefautltType == 2 && !m_BrightnessSequence.IsProgressing()) || (_DefautltType == 1 && brightnessCompleted))
            {
                m_AddBrightness = 0f;
                RefreshBrightness();
                m_CompletedBrightness = brightnessCompleted;
            }
            else
            {
                if (_CustomBrightness)
                {
                    m_AddBrightness = _CustomCurve.Evaluate(brightnessProgress);
                }
                else if (_BrightnessType == ANIMATION_TYPE.HALF_SIN)
                {
                    // With the default range of 0 to 1, brightnessProgress 0.5 gives sin(0.5π) = 1, so the offset
                    // peaks at 1 and falls back to 0 at brightnessProgress 1.
                    m_AddBrightness = Mathf.Lerp(_BrightnessOverride.x, _BrightnessOverride.y, Mathf.Sin(brightnessProgress * 3.14150f));
                }
                else if (_BrightnessType == ANIMATION_TYPE.BLINK)
                {
                    // Falls from the y end at brightnessProgress 0 to the x end at brightnessProgress 1; brightnessProgress 0.5 gives cos(π/4)
                    // ≈ 0.71 with the default range.
                    m_AddBrightness = Mathf.Lerp(_BrightnessOverride.x, _BrightnessOverride.y, Mathf.Cos(brightnessProgress * 1.57079f));
                }
                else if (_BrightnessType == ANIMATION_TYPE.SIN)
                {
                    // (sin + 1) / 2 maps the whole wave into 0..1, so brightnessProgress 0.25 gives y and brightnessProgress
                    // 0.75 gives x.
                    m_AddBrightness = Mathf.Lerp(_BrightnessOverride.x, _BrightnessOverride.y, (Mathf.Sin(brightnessProgress * 6.28300f) + 1f) / 2f);
                }
                else if (brightnessProgress > 0.5f)
                {
                    m_AddBrightness = _BrightnessOverride.x;
                }
                else
                {
                    m_AddBrightness = _BrightnessOverride.y;
                }
                RefreshBrightness();
                m_CompletedBrightness = brightnessCompleted;
            }
        }
        else if (!_AutoAnimationBrightness && m_AddBrightness != 0f)
        {
            // Turning the animation off clears the offset once; the check on m_AddBrightness keeps
            // this from rewriting the material every frame.
            m_AddBrightness = 0f;
            RefreshBrightness();
        }
        if (_AutoAnimationShiny && !m_CompletedShiny)
        {
            float shinyProgress = m_ShinySequence.Update(deltaTime / _SpeedShiny, deltaTime);
            bool shinyCompleted = m_ShinySequence.IsCompleted();
            if ((_DefautltType == 2 && !m_ShinySequence.IsProgressing()) || (_DefautltType == 1 && shinyCompleted))
            {
                m_AddDistortion = 0f;
                m_DynamicMaterial.SetShiny(shiny: false);
                m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);
                m_CompletedShiny = shinyCompleted;
            }
            else
            {
                m_DynamicMaterial.SetShiny(shiny: true);
                // sin(shinyProgress·π/2) rises from 0 to 1, moving the distortion from _ShinyOverride.x
                // towards .y; with the defaults shinyProgress 0.5 gives 1.55 + 0.71 × (−3.05) ≈ −0.61,
                // added to _Distortion.
                m_AddDistortion = Mathf.Lerp(_ShinyOverride.x, _ShinyOverride.y, Mathf.Sin(shinyProgress * 1.57079f));
                if (_AnimateColor)
                {
                    Color color = Color.Lerp(_ColorShiny, _ColorShiny2, shinyProgress);
                    m_ShinyWrapper.SetColorShiny(color);
                }
                m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);
                m_CompletedShiny = shinyCompleted;
            }
        }
        else if (!_AutoAnimationShiny && m_AddDistortion != 0f)
        {
            m_AddDistortion = 0f;
            m_ShinyWrapper.Distortion(m_AddDistortion + _Distortion);
            m_DynamicMaterial.SetShiny(shiny: false);
        }
        // A disabled animation counts as done, so the signal waits only for the enabled ones.
        if (!m_allAnimationCompletedDispatch && ((m_CompletedBrightness || !_AutoAnimationBrightness) && (m_CompletedShiny || !_AutoAnimationShiny)))
        {
            m_allAnimationCompletedDispatch = true;
            SIGNAL_COMPLTED.Dispatch();
        }
    }

    private void RefreshBrightness()
    {
        // One channel carries the offset plus DynamicMaterial's stored base and the other is set
        // to 0; setVariable false keeps the base fields unchanged, so offsets never build up
        // across frames.
        if (!_BrightnessM)
        {
            m_DynamicMaterial.SetBrightness(m_AddBrightness + m_DynamicMaterial._Brightness, setVariable: false);
            m_DynamicMaterial.SetBrightnessMultiply(0f, setVariable: false);
        }
        else
        {
            m_DynamicMaterial.SetBrightness(0f, setVariable: false);
            m_DynamicMaterial.SetBrightnessMultiply(m_AddBrightness + m_DynamicMaterial._BrightnessM, setVariable: false);
        }
    }

    public bool IsShinyCompleted()
    {
        return m_CompletedShiny;
    }

    public bool IsBrightnessCompleted()
    {
        return m_CompletedBrightness;
    }

    public void ResetBrightnessAnimation()
    {
        if (m_BrightnessSequence != null)
        {
            // Refresh then clears both completion flags and the dispatch guard, so the completion
            // signal can fire again.
            m_BrightnessSequence.Reset(true);
            Refresh();
        }
    }

    public void ResetShinyAnimation()
    {
        if (m_ShinySequence != null)
        {
            m_ShinySequence.Reset(true);
            Refresh();
        }
    }

    private void Refresh()
    {
        m_CompletedBrightness = false;
        m_CompletedShiny = false;
        m_allAnimationCompletedDispatch = false;
        m_BrightnessSequence.SetSettings(_RepeatsBrightness, _DelayBrightness, _FirstDelayBrightness, _RepeatSequenceBrightness, _TimesSequenceDelayBrightness);
        m_ShinySequence.SetSettings(_RepeatsShiny, _DelayShiny, _FirstDelayShiny, _RepeatSequenceShiny, _TimesSequenDelayceShiny);
        // Ensures the DynamicMaterial has its shader core even if its own OnEnable has not run
        // yet, since GetMaterial below reads it.
        m_DynamicMaterial.Init();
        m_DynamicMaterial.SetShiny(_AutoAnimationShiny);
        if (_AutoAnimationShiny)
        {
            m_ShinyWrapper.SetSettings(m_DynamicMaterial.GetMaterial(), _LightSize, _Intensity, _OnlyLight, _LightBump, _ShinyType, _ColorShiny, _OverrideShinyType);
        }
    }

    protected override void OnDisable()
    {
        // Removes the animated state by turning shine off and writing the stored base brightness
        // values back to the shader.
        m_DynamicMaterial.SetShiny(shiny: false);
        m_DynamicMaterial.SetBrightnessMultiply(m_DynamicMaterial._BrightnessM, setVariable: false);
        m_DynamicMaterial.SetBrightness(m_DynamicMaterial._Brightness, setVariable: false);
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        if (m_DynamicMaterial == null)
        {
            // RequireComponent keeps a DynamicMaterial on this object, so this lookup finds it.
            m_DynamicMaterial = gameObject.GetComponent<DynamicMaterial>();
        }
        if (m_BrightnessSequence == null)
        {
            m_BrightnessSequence = new ProgressTWithSequence();
        }
        if (m_ShinySequence == null)
        {
            m_ShinySequence = new ProgressTWithSequence();
        }
        if (m_ShinyWrapper == null)
        {
            m_ShinyWrapper = new ShinyWrapper();
        }
        m_Inicialized = default(Color);
        base.OnEnable();
        Refresh();
    }

    private void OnDestroy()
    {
        if (m_Inicialized.HasValue)
        {
            m_BrightnessSequence = null;
            m_ShinySequence = null;
            m_DynamicMaterial = null;
            m_ShinyWrapper = null;
        }
    }

    public enum ANIMATION_TYPE
    {
        HALF_SIN = 0,
        BLINK = 1,
        /// <summary>
        /// Has no branch of its own in Update2; it is handled by the final two-step branch.
        /// </summary>
        DIGITAL = 2,
        SIN = 3
    }

}
