/*
 * String helpers for GameSettings: one prints a difficulty probability entry as value=probability,
 * the other joins two strings with "!".
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.GlowChess.src.game.Models;
using Assets.Main.TicTacToeGlow.src.game.ai;
using Stores;
using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.game.def
{
    public partial class GameSettings
    {
        private static string FormatProbabilityItem(ProbabilityItem<Difficulty> x)
        {
            // F3 keeps three decimals, so a probability of 0.25 prints as 0.250.
            return string.Format("{0}={1:F3}", x.Value, x.Probability);
        }

        private static string JoinWithSeparator(string x, string y)
        {
            return x + "!" + y;
        }
    }
}
