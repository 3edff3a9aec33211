/*
 * Empty component; DisallowMultipleComponent allows at most one per game object.
 */
using UnityEngine;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Utility
{
    [DisallowMultipleComponent]
    public class AdMob : MonoBehaviour
    {
    }
}
