/*
 * Converts between Unity colors and hex strings and builds shared color constants from hex.
 * Parsing takes six or eight hex digits with an optional "0x" or "#", and alpha defaults to
 * opaque.
 */
using System.Globalization;
using UnityEngine;

namespace Assets.Main.src.app.components {
    public static class ColorHelper {
        public static Color COLOR_DISABLED = HexToColor("80808080");
        public static Color COLOR_DISABLED2 = HexToColor("C8C8C880");
        public static Color COLOR_WHITE = HexToColor("FFFFFFFF");
        public static Color COLOR_AG = HexToColor("ff0000");
        public static Color COLOR_SG = HexToColor("fffc00");
        public static Color COLOR_HG = HexToColor("00ffff");
        public static Color COLOR_MG = HexToColor("00ff00");

        public static string ColorToHex(Color32 color) {
            // Only red, green and blue are written, so alpha is lost in a round trip. For example,
            // (255, 128, 0) gives "FF8000".
            string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
            return hex;
        }

        public static Color HexToColor(string hex) {
            // Replace removes these markers anywhere in the string, not only at the start.
            hex = hex.Replace("0x", string.Empty);
            hex = hex.Replace("#", string.Empty);
            byte a = 255;
            byte r = byte.Parse(hex.Substring(0, 2), NumberStyles.HexNumber);
            byte g = byte.Parse(hex.Substring(2, 2), NumberStyles.HexNumber);
            byte b = byte.Parse(hex.Substring(4, 2), NumberStyles.HexNumber);
            // Any length other than 8 keeps alpha at 255, and fewer than six digits makes
            // Substring throw.
            if (hex.Length == 8) {
                a = byte.Parse(hex.Substring(6, 2), NumberStyles.HexNumber);
            }

            return new Color32(r, g, b, a);
        }
    }
}
