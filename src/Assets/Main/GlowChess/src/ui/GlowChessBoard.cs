/*
 * Component holding tunable durations for piece move, selection and capture animations.
 */
using UnityEngine;

namespace Assets.Main.GlowChess.src.ui
{
    public class GlowChessBoard : MonoBehaviour
    {
        public float _MoveAnimationTime = 0.5f;
        public float _SelectAnimationTime = 0.2f;
        public float _CaptureAnimationTime = 1f;
    }
}
