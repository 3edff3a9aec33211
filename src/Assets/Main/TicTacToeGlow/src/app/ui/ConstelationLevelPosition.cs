/*
 * Holds the transforms a path passes through and reports whether there is at least one.
 */
using System.Linq;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    public class ConstelationLevelPosition : MonoBehaviour
    {
        public UnityEngine.Transform[] _StopsOnPath;

        public bool _HasPathStops
        {
            get
            {
                return _StopsOnPath.Any();
            }
        }


    }
}
