/*
 * Sets the label, activates the popup and plays its AnimationBasic from the start, deactivating it
 * once the animation signals completion. Without that component the popup stays visible.
 */
using Assets.Main.src.app.components;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;


public class PraiseScript : MonoBehaviour
{
    public Text _Text;

    public void Show(string text)
    {
        _Text.text = text;
        gameObject.Activate();

        var animation = GetComponent<AnimationBasic>();
        if (animation != null)
        {
            animation.PlayOnIndexForce();
            animation.SIGNAL_ANIMATION_COMPLETED.AddListener(AnimationFinished);
        }
    }

    public void AnimationFinished()
    {
        gameObject.Deactivate();
    }

}
