/*
 * Limits the "symbols to win" dropdown to values that fit the chosen grid size. It hides the
 * options that are too large and moves the selection back when it lands on a hidden option.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.app.ui;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.Helpers;
using Assets.Main.TicTacToeGlow.src.game.def;
using Assets.NordeDor.Unity.Framework.Screen.engine;
using I2.Loc;
using Assets.NotificationsAndroid;
using Newtonsoft.Json.Utilities;
using UnityEngine;
using GameResult = Assets.Main.Common.src.GameModels.Enums.GameResult;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.TicTacToeGlow.src.app.helpers
{
    public static class DropdownHelper
    {
        public static void SetupNumberOfWinSymbolsDropdown(int gridIndex, DropDownList symbolsToWin)
        {
            // maxIndex is the first position in _SymbolsToWin whose value is larger than the grid
            // width. For example, with a list [3,4,5,6] and grid width 4, maxIndex is 2. Items 2
            // and 3 are hidden, and a selection of 3 moves to 1.
            int gridSize = (int)GameSettings._GridDimesions[gridIndex].x;
            int maxIndex = GameSettings._SymbolsToWin.IndexOf(z => gridSize < z);
            // All items are shown again first, so options hidden for a smaller grid come back when
            // a larger grid is picked.
            for (int i = 0; i < symbolsToWin._Items.Length; i++)
            {
                symbolsToWin.ShowItem(i);
            }
            
            for (int i = maxIndex; i < symbolsToWin._Items.Length && maxIndex >= 0; i++)
            {
                symbolsToWin.Hideitem(i);
            }
                               
            // When maxIndex is 0 or negative, the selection is left as it is.
            if (symbolsToWin._IndexSelected > maxIndex - 1 && maxIndex > 0)
            {
                symbolsToWin.SelectIndex(maxIndex -  1);               
            }
        }

      
    }
}
