/*
 * Displays the icon for one game mode and, when clicked, opens the mode tutorial popup for that
 * mode.
 */
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.Main.TicTacToeGlow.src.game.mechanics.mods;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui.Rules
{
    public class GameModeIcon : MonoBehaviour
    {
        public Image _IconImage;
        GameModType m_ModType;

        public void SetGameMode(GameModType type)
        {
            m_ModType = type;
            _IconImage.sprite = DynamicSpritesHolder._Instance.GetGameModeIcon(type);
        }

        public void OnClick()
        {
            // Passes the mode set by SetGameMode as the screen argument. A click before that call
            // passes the enum's default value.
            ScreenHolder.Instance.ShowScreen(ScreenIds.ModeTutorialPopup, new object[] { m_ModType });
        }
    }
}
