/*
 * Serializable settings holding the player's difficulty and campaign group numbers and whether
 * Superlines is enabled.
 */
using System;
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
