/*
 * Limits a symbols-to-win dropdown to values no larger than the chosen grid's width. Dropdown
 * items are matched by index with GameSettings._SymbolsToWin.
 */
using Assets.Main.TicTacToeGlow.src.app.ui;
using Assets.Main.TicTacToeGlow.src.game.def;
using Newtonsoft.Json.Utilities;
using UnityEngine;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.Common.src.UI
{
    public class ScreenViewHelper
    {
        public static void SetupNumberOfWinSymbolsDropdown(int gridIndex, DropDownList symbolsToWin)
        {
            var gridSize = (int)GameSettings._GridDimesions[gridIndex].x;
            var stwIndex = GameSettings._SymbolsToWin.IndexOf(x => gridSize < x);


            for (int i = 0; i < symbolsToWin._Items.Length; i++)
            {
                symbolsToWin.ShowItem(i);
            }
            for (int i = stwIndex; i < symbolsToWin._Items.Length && stwIndex >= 0; i++)
            {
                symbolsToWin.Hideitem(i);
            }

            // Example: width 4 with values 3, 4, 5 gives stwIndex 2, which hides item 2 and moves
            // a selection of 2 down to 1.
            if (symbolsToWin._IndexSelected > stwIndex - 1 && stwIndex > 0)
            {
                symbolsToWin.SelectIndex(stwIndex - 1);
            }
        }
    }
}
