/*
 * Serializable wrapper giving indexed access to a Sprite array, letting arrays of it act as
 * two-level sprite tables that Unity can serialize.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    [Serializable]
    public struct SpriteArray
    {
        public Sprite[] _Values;

        public Sprite this[int key]
        {
            // _Values is a reference, so setting through a copy of the struct still changes the
            // same array.
            get { return _Values[key]; }
            set { _Values[key] = value; }
        }
    }
}
