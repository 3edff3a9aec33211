/*
 * Removes its GameObject time seconds after Start.
 */
using UnityEngine;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    [DisallowMultipleComponent]
    public class Destroy : MonoBehaviour
    {
        public float time;

        void Start()
        {
            Destroy(gameObject, time);
        }
    }
}
