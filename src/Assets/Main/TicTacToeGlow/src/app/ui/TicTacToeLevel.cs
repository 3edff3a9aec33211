/*
 * Shows one level marker in a mission and re-applies its look every frame from the level model.
 * Locked levels show only the locked panel at unit scale. The playable, uncompleted level shows
 * the selected star and title, enlarged to _CurrentPlayLevelScale. Completed levels show the
 * unlocked star at the scale captured in Start.
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.Common.src.MonoBehaviours;
using Assets.Main.TicTacToeGlow.src.game.def;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    public class TicTacToeLevel : MonoLevel<LevelDefVO>
    {
        public GameObject _SelectedStar;
        public GameObject _UnlockedStar;
        public Image _ModGraphic;
        public Vector3 _CurrentPlayLevelScale;

        private Vector3 m_BaseScale;

        public TicTacToeLevel()
        {
            // Default scale for the current level. The two-argument constructor leaves z at 0, and
            // serialized inspector values can replace this default.
            _CurrentPlayLevelScale = new Vector3(1.2F, 1.2F);
        }

        private void Start()
        {
            // Captured once so a completed level can go back to the scale the object started with
            // after being enlarged.
            m_BaseScale = transform.localScale;
        }

        private void Update()
        {
            if (_Level._IsLocked)
            {
                _UnlockedStar.Deactivate();
                _LevelTitle.gameObject.Deactivate();
                _SelectedStar.Deactivate();
                _LockedPanel.Activate();
                // Locked levels are forced to (1, 1, 0) rather than to the captured base scale.
                transform.localScale = new Vector3(1, 1);
            }
            else if (!_Level._Completed)
            {
                _LockedPanel.Deactivate();
                _UnlockedStar.Deactivate();
                _SelectedStar.Activate();
                _LevelTitle.gameObject.Activate();
                transform.localScale = _CurrentPlayLevelScale;
            }
            else
            {
                _UnlockedStar.Activate();
                _LevelTitle.gameObject.Activate();
                _SelectedStar.Deactivate();
                _LockedPanel.Deactivate();
                transform.localScale = m_BaseScale;
            }
        }
    }
}
