/*
 * Each pair is a set of tappable child buttons plus "Difference"-named marker images. Initialize
 * must run first so the button array exists. LevelStarted then arms every button to call Reveal
 * with the button's own position. Reveal marks the pair found, disables its buttons, reports
 * through the stored callback and plays the marker animation. LevelFinished drops the callback and
 * click listeners so the next LevelStarted does not stack a second listener on each button.
 */
using System;
using Assets.Main.EditorAtributes;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

public partial class DifferencePair : MonoBehaviour, IInspectable
{
    public bool IsRevealed { get; private set; }

    private Button[] m_Differencies;
    public void Initialize()
    {
        // Passing true also collects buttons on inactive children, so pairs under an inactive
        // level are still found.
        m_Differencies = GetComponentsInChildren<Button>(true);
        foreach (var diff in m_Differencies)
            diff.interactable = false;
        foreach (Transform child in transform)
            if (child.gameObject.name.Contains("Difference"))
                child.GetComponent<Image>().SetAlfa(0);
    }
    public void LevelStarted(Action<Vector3> OnReveal)
    {
        IsRevealed = false;
        m_OnRevelaed = OnReveal;

        foreach (var diff in m_Differencies)
        {
            diff.interactable = true;
            // The lambda captures the loop variable, so each listener reports the position of the
            // button that was tapped.
            diff.onClick.AddListener(() => { Reveal(diff.transform.position); });
        }
        SwitchDifferenceCircle(false);
    }
    
    public void LevelFinished()
    {
        m_OnRevelaed = null;
        foreach (var diff in m_Differencies)
            diff.onClick.RemoveAllListeners();
    }

    public void Reveal(Vector3 position)
    {
        if (!LevelScreen.Instance.IsInputAvailable(position))
            return;

        // Once one button of the pair is found, taps on the other side are ignored.
        if (IsRevealed)
            return;

        LevelScreen.Instance.ResetTapCooldown();
        LevelScreen.Instance.HideHints(this);
        // This is set before the callback because Level.DifferenceRevealed counts pairs by
        // IsRevealed and would otherwise miss this one.
        IsRevealed = true;

        foreach (var diff in m_Differencies)
            diff.interactable = false;

        m_OnRevelaed(position);
        SwitchDifferenceCircle(true);
    }
    private void SwitchDifferenceCircle(bool enabled)
    {
        foreach (Transform child in transform)
            if (child.gameObject.name.Contains("Difference"))
            {
                if (enabled)
                {
                    // The sprite sheet restarts at frame 0 on every reveal so the circle animation
                    // plays from the beginning.
                    child.GetComponent<SpriteSheet>().GotoAndPlay(0);
                }
                child.GetComponent<Image>().SetAlfa(!enabled ? 0f : 1f);
            }
    }
}
