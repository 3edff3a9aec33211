/*
 * Shows both players' names and icons during a match and moves a highlight onto whoever's turn it
 * is.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.screens.screen.Multiplayer
{
    public class PlayersInfoScript : MonoBehaviour
    {
        public RectTransform _Light;
        public Text _PlayerName;
        public Text _OponentName;
        public PlayerIconScript _PlayerIcon;
        public PlayerIconScript _OponentIcon;

        public void SetPlayerInfo(string name, int icon)
        {
            _PlayerName.text = name;
            // SetIconOverride only changes what is displayed and leaves the saved icon untouched.
            _PlayerIcon.SetIconOverride(icon);
        }

        public void SetOponentInfo(string name, int icon)
        {
            _OponentName.text = name;
            _OponentIcon.SetIconOverride(icon);
        }

        public void SelectPlayerTurn(bool player)
        {
            // True puts the light on the player's icon; false puts it on the opponent's icon.
            _Light.transform.position = !player ? _OponentIcon.transform.position : _PlayerIcon.transform.position;
        }
    }
}
