/*
 * Shows a player's icon, either as a fixed image or as a dropdown of the unlocked icons, depending
 * on _Selectable. The saved icon in GameModel is the default. OnEnable reapplies it until
 * SetIconOverride or RandomIcon clears m_playerIcon, and after that the component keeps its own
 * icon. SelectIcon is the only method here that writes a choice back to the saved game state.
 */
using UnityEngine;
using UnityEngine.UI;
using Nordedor.Framework.UnityComponents.Goals;
using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.model;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class PlayerIconScript : MonoBehaviour
    {
        public Image _PlayerIcon;
        public Dropdown _PlayerIconDropdown;
        public int _IconSelected;
        public bool _Selectable;

        /// <summary>
        /// True while this component still mirrors the saved icon. Once it is cleared, OnEnable
        /// stops overwriting the displayed icon.
        /// </summary>
        private bool m_playerIcon = true;

        // Use this for initialization
        void Start()
        {
            // Only the first _PlayerIconsUnlocked sprites are offered, so a later change to that
            // count appears only after RefreshIcons rebuilds the options.
            _PlayerIconDropdown.AddOptions(DynamicSpritesHolder._Instance._PlayerIcons.Take(GameModel.Instance._GameState._PlayerIconsUnlocked).ToList());
            if(_Selectable)
            {
                _PlayerIconDropdown.gameObject.Activate();
                _PlayerIcon.gameObject.Deactivate();
            }
            else
            {
                _PlayerIconDropdown.gameObject.Deactivate();
                _PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon(GameModel.Instance._GameState._PlayerIcon);
                _PlayerIcon.gameObject.Activate();
            }
        }

        private void OnEnable()
        {
            if(m_playerIcon && GameModel.Instance != null)
            {
                _PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon(GameModel.Instance._GameState._PlayerIcon);
                _PlayerIconDropdown.value = GameModel.Instance._GameState._PlayerIcon;
                _PlayerIconDropdown.RefreshShownValue();
            }

        }

        public void RandomIcon()
        {
            // Draws from all icons, not only the unlocked ones. The int Range upper bound is
            // exclusive, so the index always stays inside the array.
            _IconSelected = Random.Range(0, DynamicSpritesHolder._Instance._PlayerIcons.Length);
            _PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon(_IconSelected);
            m_playerIcon = false;
        }

        public void TriggerSelection()
        {
            _PlayerIcon.gameObject.Deactivate();
            _PlayerIconDropdown.value = _IconSelected;
            _PlayerIconDropdown.gameObject.Activate();
            _PlayerIconDropdown.Show();
            AnalyticsHelper.LogEvent("Player Screen", "Select Icon", string.Empty);
        }

        public void RefreshIcons()
        {
            _PlayerIconDropdown.ClearOptions();
            _PlayerIconDropdown.AddOptions(DynamicSpritesHolder._Instance._PlayerIcons.Take(GameModel.Instance._GameState._PlayerIconsUnlocked).ToList());
        }

        public void SetIconOverride(int iconIndex)
        {
            _PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon(iconIndex);
            _IconSelected = iconIndex;
            m_playerIcon = false;
        }

        public void SelectIcon(int index)
        {
            _PlayerIcon.sprite = DynamicSpritesHolder._Instance.GetPlayerIcon(index);
            _IconSelected = index;
            // Unlike SetIconOverride, this saves the choice and refreshes the navigation panel, so
            // other screens show the new icon.
            GameModel.Instance._GameState._PlayerIcon = index;
            GameModel.Instance.Save();
            PlayerAndNavigationPanelScript._Instance.Refresh();
            AnalyticsHelper.LogEvent("Player Screen", "Icon Selected", index.ToString());
        }
    }
}
