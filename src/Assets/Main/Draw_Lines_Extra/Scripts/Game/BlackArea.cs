/*
 * The dimming overlay's Animator sits in a static field, taken from the first instance to wake, so
 * Show and Hide need no reference. Both do nothing until an instance has woken.
 */
using UnityEngine;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    [DisallowMultipleComponent]
    public class BlackArea : MonoBehaviour
    {
        static Animator blackAreaAnimator;

        void Awake()
        {
            if (blackAreaAnimator == null) blackAreaAnimator = GetComponent<Animator>();
        }

        /// <summary>
        /// Resets the overlay to hidden whenever it is enabled.
        /// </summary>
        void OnEnable()
        {
            Hide();
        }

        public static void Show()
        {
            if (blackAreaAnimator == null)
            {
                return;
            }
            else
            {
                blackAreaAnimator.SetTrigger("Running");
            }
        }

        public static void Hide()
        {
            if (blackAreaAnimator != null)
                blackAreaAnimator.SetBool("Running", false);
        }

    }
}
