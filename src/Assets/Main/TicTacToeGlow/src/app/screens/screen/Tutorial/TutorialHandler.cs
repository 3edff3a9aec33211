/*
 * Runs the in-game tutorial: Show opens the help panel, instantiates the tutorial prefab under
 * this object and subscribes Finihsed to its finish event, while the tile walkthrough coroutine
 * starts later from OnEnable. While help is shown, the lines on InGameCore's grid view are cleared
 * and board clicks are disabled; HideHelp turns clicks back on. Finihsed destroys the tutorial
 * object and hides both the panel and the help button.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.Utils.Extensions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Main.TicTacToeGlow.src.game;
using Assets.NordeDor.Unity.Framework.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Tutorial
{
    public class TutorialHandler : MonoBehaviour
    {
        /// <summary>
        /// Set by Show and cleared by OnEnable, so ShowTutorialTile starts once per Show, on the
        /// first enable after it.
        /// </summary>
        private bool m_starTutorial;

        private TicTacToeTutorialScript _CreatedTutorial;

        public GameObject _Prefab;

        public Button _HelpButton;
        public GameObject _HelpPanel;

        public void OnEnable()
        {
            if (this.m_starTutorial && this._CreatedTutorial != null)
            {
                base.StartCoroutine(this._CreatedTutorial.ShowTutorialTile());
                this.m_starTutorial = false;
            }
        }

        public void Show()
        {
            this.ShowHelp();
            this._CreatedTutorial = Instantiate<GameObject>(this._Prefab, base.transform).GetComponent<TicTacToeTutorialScript>();
            this._CreatedTutorial.transform.localScale = Vector3.one;
            // After Instantiate the new child is last; index childCount - 2 puts it just below the
            // previous last child, e.g. with 3 children before, it lands at index 2 and the old
            // index-2 child stays on top.
            this._CreatedTutorial.transform.SetSiblingIndex(base.transform.childCount - 2);
            this._CreatedTutorial._OnTutorialFinished += new System.Action(this.Finihsed);
            this.m_starTutorial = true;
            this.ShowHelpButton();
        }

        public void ShowHelp()
        {
            if (this._CreatedTutorial != null)
            {
                this._CreatedTutorial.ClearParticles();
            }
            // The two-argument Vector3 leaves z at 0; the panel grows from this small size to full
            // size over 0.4.
            this._HelpPanel.transform.localScale = new Vector3(0.2f, 0.15f);
            this._HelpPanel.Activate();
            this._HelpPanel.transform.DOScale(Vector3.one, 0.4f);
            InGameCore.Instace._GridSpaceView.ClearLines();
            InGameCore.Instace.SetClickable(false);
        }

        public void HideHelp()
        {
            this._HelpPanel.transform.DOScale(new Vector3(0.2f, 0.15f), 0.4f).OnComplete(delegate
            {
                this._HelpPanel.Deactivate();
            });
            // Clicks come back at once, not when the shrink tween completes.
            InGameCore.Instace.SetClickable(true);
        }

        public void ShowHelpButton()
        {
            this._HelpButton.gameObject.Activate();
        }

        public void HideHelpButton()
        {
            this._HelpButton.gameObject.Deactivate();
        }

        public void Finihsed()
        {
            if (this._CreatedTutorial != null)
            {
                Destroy(this._CreatedTutorial.gameObject);
            }
            this.HideHelp();
            this.HideHelpButton();
        }
    }
}
