using System;
using Assets.Main.TicTacToeGlow.src.app.ui.Help;
using Assets.Main.TicTacToeGlow.src.game.logic;
using Nordedor.Framework.UnityComponents.UserEvents;
using Nordedor.Framework.Utils.Helpers;

namespace Assets.Main.TicTacToeGlow.src.app.model
{
    [Serializable]
    public class ConfigurationStateVO
    {
        public int DifficultyGroup;
        public bool SuperlinesEnabled;
        public int CampaingGroup;
    }
}
