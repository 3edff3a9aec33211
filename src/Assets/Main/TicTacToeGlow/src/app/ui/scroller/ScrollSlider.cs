using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.TicTacToeGlow.src.app.ui.scroller
{
    // Pages a horizontal ScrollRect: each child of its content is one group (page), and GoToGroup slides to one.
    public class ScrollSlider : MonoBehaviour
    {
        public ScrollRect _ScrollRect;
        public float _SlideTime = 0.5f;

        public int _CurrentGroup { get; private set; }

        public int GroupCount
        {
            get { return _ScrollRect.content.childCount; }
        }

        public void GoToGroup(int group)
        {
            _CurrentGroup = Mathf.Clamp(group, 0, Mathf.Max(0, GroupCount - 1));
            float position = GroupCount > 1 ? _CurrentGroup / (float) (GroupCount - 1) : 0f;
            DOTween.To(() => _ScrollRect.horizontalNormalizedPosition, x => _ScrollRect.horizontalNormalizedPosition = x, position, _SlideTime);
        }
    }
}
