/*
 * Draws one energy pool, chosen by _EnergyType, as a fill bar with a countdown label, reading its
 * state from MonoEnegrySystem. Start and OnEnable decide whether the bar is shown at all. Every
 * 0.2 seconds Update re-reads the pool, refreshes the timer text and redraws the fill only when
 * the unit count differs from the last one drawn. m_energyValue caches that count and starts at
 * -1, so the first draw has no difference to animate.
 */
using Nordedor.Framework.UnityComponents.EnergySystems;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using UnityEngine.UI;
using System;
using Assets.Main.Common.src.MonoBehaviours;

public class EnergySystemBar : FillBar {
    /// <summary>
    /// What type of energy is this bar
    /// </summary>
    public EnergySystemType _EnergyType;
    /// <summary>
    /// Timer text
    /// </summary>
    public Text _RefilTimer;
    /// <summary>
    /// Animate value changes
    /// </summary>
    public bool _AnimateOnEnable;
    void Start() {
        gameObject.SetActive(MonoEnegrySystem.IsActive());
        UpdateSystem(false);
    }
    void OnEnable() {
        // The bar hides itself when the system is inactive or the pool is unlimited. Unlike Start,
        // this check also reads the pool's _Unlimited flag.
        gameObject.SetActive(MonoEnegrySystem.IsActive() && !MonoEnegrySystem.GetActive(_EnergyType)._Unlimited);
        UpdateSystem(_AnimateOnEnable);
    }
    /// <summary>
    /// Updates this system
    /// </summary>
    /// <param name="animate"></param>
    void UpdateSystem(bool animate) {
        // Get system
        m_system = MonoEnegrySystem.GetActive(_EnergyType);
        UpdateTimer(m_system);
        if(m_energyValue != m_system._Value) {
            //Is changed
            UpdateProgresBar(m_system, animate);
        }
    }
    EnergySystem m_system;
    /// <summary>
    /// -1 marks that nothing has been drawn yet, so the first UpdateSystem always reaches
    /// UpdateProgresBar.
    /// </summary>
    int m_energyValue = -1;
    public void UpdateTimer(EnergySystem system) {
        //Get time
        TimeSpan _span = TimeSpan.FromSeconds(system._TimeForRefreshRemainig);
        //Update text
        _RefilTimer.text = _span.TotalSeconds > 0 ? DateTimeHelper.FormatTimeIntervalCountdown((float)_span.TotalSeconds) : GetLabel(system);
    }

    public virtual string GetLabel(EnergySystem system) {
        //Change label
        return system._Unlimited ? "Unlimited" : "Full";
    }

    public void UpdateProgresBar(EnergySystem system,bool animate) {
        // For example, if 7 was drawn last and the pool now holds 5, SetFill gets a difference of
        // -2. On the first draw the previous value equals the current one, so the difference is 0.
        int _prev = m_energyValue >= 0 ? m_energyValue : system._Value;
        m_energyValue = system._Value;
        int _diff = m_energyValue - _prev;
        SetFill(m_energyValue, system._MaxValue, animate, _diff);
    }
    /// <summary>
    /// Redraw this bar
    /// </summary>
    public void ForceUpdate() {
        UpdateSystem(true);
    }

    /// <summary>
    /// Open pop up for this bar
    /// </summary>
    public void PlusClick() {
        MonoEnegrySystem.ShowEnergyChargePopup(_EnergyType);
    }
    float m_updateTime = 0;
    void Update() {
        // Elapsed time accumulates until it passes 0.2 seconds, then the bar refreshes with
        // animation. The counter resets to 0, discarding any overshoot.
        if(m_updateTime > .2f) {
            //Update system
            UpdateSystem(true);
            m_updateTime = 0;
        } else {
            m_updateTime += Time.deltaTime;
        }
    }
}
