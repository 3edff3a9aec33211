/*
 * Extension that turns a RectTransform into its world-space Rect, built from its four corners.
 */
using System;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui.scroller
{
    public static class Ext
    {
        public static Rect GetWorldRect(this RectTransform trans)
        {
            Vector3[] corners = new Vector3[4];
            trans.GetWorldCorners(corners);
            // GetWorldCorners fills bottom-left, top-left, top-right and bottom-right. Width comes
            // from corners 0 and 3, and height from corners 0 and 1.
            return new Rect(corners[0].x, corners[0].y, Math.Abs(corners[0].x - corners[3].x), Math.Abs(corners[0].y - corners[1].y));
        }
    }
}
