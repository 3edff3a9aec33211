/*
 * Holds one mission's thumbnail sprites and exposes the Mission component on the same object,
 * which RequireComponent guarantees exists.
 */
using UnityEngine;
using Assets.Main.Draw_Lines_Extra.Scripts.Game;

namespace Assets.Main.Draw_Lines_Extra.Scripts.UI
{
    [RequireComponent(typeof(Mission))]
    public class MissionThumbnail : MonoBehaviour
    {
        public int MissionId;
        public Sprite _Background;
        public Sprite _Siluete;

        public Mission _Mission { get { return this.GetComponent<Mission>(); } }
    }
}
