using UnityEngine;

namespace Assets.Main.GlowChess.src.ui
{
    // The other half of OnBoardingTurotialScript: where the tap hint rests between the steps.
    public partial class OnBoardingTurotialScript
    {
        public Vector3 _BaseTapPosition;
    }
}
