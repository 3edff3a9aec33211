/*
 * Each frame, mirrors a level tile's Level data onto its panels: a locked tile shows the lock
 * panel and hides its title and stars, and an unlocked tile does the reverse.
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.src.app.utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class MonoLevel<T> : MonoBehaviour where T : LevelDefBaseVo
    {
        // Public Properties (Fields)
        public int _Id;
        public Level _Level;
        public Button _LevelButton;
        public GameObject _LockedPanel;
        public GameObject _StarsPanel;
        public Text _LevelTitle;
        public T _LevelDefinition;
        public SaveMouseDown _SaveMouseDown;



        private void Update()
        {
            if (_Level._IsLocked)
            {
                _LockedPanel.Activate();
                _LevelTitle.gameObject.Deactivate();
                _StarsPanel.Deactivate();
            }
            else
            {
                _LockedPanel.Deactivate();
                _LevelTitle.gameObject.Activate();
                _StarsPanel.Activate();
            }


            // This check runs after the lock check and wins for the stars panel, so stars show
            // exactly when the level is completed, even on a locked tile.
            if (_Level._Completed)
            {
                _StarsPanel.Activate();
            }
            else
            {
                _StarsPanel.Deactivate();
            }
        }
    }
}
