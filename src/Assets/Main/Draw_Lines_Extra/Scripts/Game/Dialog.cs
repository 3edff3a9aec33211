/*
 * Animates a dialog in and out through its On and Off animator parameters, drives the overlay's
 * Running parameter in step, and tracks visible. Hide also asks the scene's SceneStartup to show
 * an advert.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    public class Dialog : MonoBehaviour
    {
        public Animator animator;
        public Animator blackAreaAnimator;
        [HideInInspector]
        public bool visible;

        void Start()
        {
            visible = false;
            if (animator == null) animator = GetComponent<Animator>();
            if (blackAreaAnimator == null)
            {
                // Needs an active object named BlackArea with an Animator when Start runs, or the
                // next line throws.
                var obj = GameObject.Find("BlackArea");
                blackAreaAnimator = obj.GetComponent<Animator>();
            }
        }

        public void Show()
        {
            blackAreaAnimator.SetTrigger("Running");
            animator.SetBool("Off", false);
            animator.SetTrigger("On");
            visible = true;
        }

        public void Hide()
        {
            blackAreaAnimator.SetBool("Running", false);
            animator.SetBool("On", false);
            animator.SetTrigger("Off");
            visible = false;
            FindObjectOfType<SceneStartup>().ShowAd();
        }

    }
}
