using System.Linq;
using Assets.Main.TicTacToeGlow.src.app.ui.scroller;
using UnityEngine;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
    // The campaign map's mission pages, one TicTacToeMission a page of the slider; the one in view is the active mission.
    public class TicTacToeMissionScroller : MonoBehaviour
    {
        public ScrollSlider _Slider;

        public TicTacToeMission _ActiveMission
        {
            get
            {
                var missions = _Slider._ScrollRect.content.GetComponentsInChildren<TicTacToeMission>(true);
                return missions.FirstOrDefault(x => x.transform.GetSiblingIndex() == _Slider._CurrentGroup);
            }
        }
    }
}
