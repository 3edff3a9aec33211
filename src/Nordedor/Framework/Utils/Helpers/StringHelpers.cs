/*
 * Extension shortcuts over ColorHelper and Randomizer, plus a regex that strips one trailing
 * parenthesised group.
 */
using System.Text.RegularExpressions;
using System.Collections.Generic;
using Assets.Main.src.app.components;
using UnityEngine;

namespace Nordedor.Framework.Utils.Helpers
{
    public static class StringHelpers
    {
        public static Color HexToColor(this string hex)
        {
            return ColorHelper.HexToColor(hex);
        }

        // Store product titles come as "Title (Application Name)": keep the title only.
        public static string TrimParenthesisText(this string text)
        {
            // Only a final group with no nested parentheses is removed, together with the spaces
            // around it: "Gold (My App)" gives "Gold", and text without such a group comes back
            // unchanged.
            return Regex.Replace(text, @"\s*\([^()]*\)\s*$", string.Empty);
        }

        public static T RandomFromList<T>(this List<T> list)
        {
            return Randomizer.RandomFromList(list);
        }
    }
}
