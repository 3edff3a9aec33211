/*
 * Tile component exposing a public integer id and a Flicker method with an empty body.
 */
using UnityEngine;

namespace Assets.Main.Common.src.Prefabs
{
    public class HighlightTile : MonoBehaviour
    {
        public int _Id;

        public void Flicker()
        {
        }
    }
}
