/*
 * Tracks which item of a paged ScrollRect is in view and keeps a set of ScrollableMonoBackground
 * layers in step with it. Start turns the item size and viewport size into fractions of the
 * normalized scroll range and then subscribes OnIndexChanged to the ScrollRect. Each scroll
 * callback compares the normalized position with the current index's interval from
 * GetSliderInterval. It steps _CurrentIndex through NextObject or Previousobject, fades the
 * backgrounds, and can pass the progress within the item to every background's Move.
 * _CurrentIndex, _Step and shift are the state these methods share.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.MonoBehaviours.Scrolling
{
    [RequireComponent(typeof(ScrollRect))]

    public class BackgroundScroller : MonoBehaviour
    {
        public bool _HorizontalScroll, _VerticalScroll;
        public bool _MoveBackgorunds;
        public bool _ContainerSizeShift;
        public ScrollableMonoBackground[] _Backgrounds;
        public float _Step;
        /// <summary>
        /// Set to 1 after a forward step, to -1 after a backward step, and to 0 when the position
        /// leaves the 0..1 range.
        /// </summary>
        protected int _MoveDirection;
        public int _Count;
        public int _ItemSize;
        public int _CurrentIndex;
        private float shift;

        protected void Start()
        {
            var scrollObj = GetComponent<ScrollRect>();
            float size = _HorizontalScroll ? scrollObj.content.sizeDelta.x : scrollObj.content.sizeDelta.y;
            // With no viewport assigned, the ScrollRect's own rect is used when the content is the
            // same size as it; otherwise the parent's rect is used.
            var viewPort = scrollObj.viewport == null ? scrollObj.content.sizeDelta == scrollObj.GetComponent<RectTransform>().sizeDelta ? scrollObj.GetComponent<RectTransform>() : scrollObj.transform.parent.GetComponent<RectTransform>() : scrollObj.viewport;
            // size becomes the scrollable distance; for example, content 3000 wide in a 1000-wide
            // viewport gives 2000.
            size -= !_HorizontalScroll ? viewPort.rect.height : viewPort.rect.width;

            // _Step is one item as a fraction of the normalized range: an item of 500 over 2000
            // gives 0.25.
            _Step = _ItemSize / (float)size;
            // shift is the viewport length measured in items, times _Step: 1000 / 500 * 0.25 =
            // 0.5.
            shift = (!_HorizontalScroll ? viewPort.rect.height : viewPort.rect.width) / _ItemSize * _Step;
            GetComponent<ScrollRect>().onValueChanged.AddListener(OnIndexChanged);
            _Backgrounds.ToList().ForEach(x => x.SetVisbleIndex(_CurrentIndex));
        }

        public virtual void OnIndexChanged(Vector2 index)
        {
            if (this._HorizontalScroll)
            {
                // Elastic overscroll can report values outside 0..1; the method then clears the
                // direction and returns before any background move.
                if (index.x < 0 || index.x > 1)
                {
                    this._MoveDirection = 0;
                    return;
                }

                // The interval is recomputed after NextObject, so the lower-bound test below
                // compares against the new index.
                if (index.x >= GetSliderInterval().y)
                {
                    NextObject();
                    FadeSwitch();
                    this._MoveDirection = 1;
                }
                if (index.x < GetSliderInterval().x)
                {
                    Previousobject();
                    FadeSwitch();
                    this._MoveDirection = -1;
                }
            }

            if (this._VerticalScroll)
            {
                if (index.y < 0 || index.y > 1)
                {
                    this._MoveDirection = 0;
                    return;
                }

                if (index.y >= GetSliderInterval().y)
                {
                    NextObject();
                    FadeSwitch();
                    this._MoveDirection = 1;
                }
                if (index.y < GetSliderInterval().x)
                {
                    Previousobject();
                    FadeSwitch();
                    this._MoveDirection = -1;
                }
            }

            if (_MoveBackgorunds)
            {
                // Each axis offset is the position minus the interval's lower bound, and dividing
                // by _Step turns it into progress through the item: 0.6 in (0.5, 0.75) gives 0.1 /
                // 0.25 = 0.4.
                Vector2 slide = new Vector2(!_HorizontalScroll ? 0 : index.x - GetSliderInterval().x, !_VerticalScroll ? 0 : index.y - GetSliderInterval().x);

                MoveBackground(slide / this._Step, shift);
            }
        }

        private void MoveBackground(Vector2 slide, float shift)
        {
            _Backgrounds.ToList().ForEach(x => x.Move(slide, shift));
        }

        public virtual void NextObject()
        {
            // The index is clamped at the last item, but the backgrounds still receive it when no
            // step happens.
            if (_Count - 1 != _CurrentIndex)
            {
                _CurrentIndex++;
            }
            _Backgrounds.ToList().ForEach(x => x.SetHiddenIndex(_CurrentIndex));

        }

        public virtual void Previousobject()
        {
            if (_CurrentIndex != 0)
            {
                _CurrentIndex--;
            }
            _Backgrounds.ToList().ForEach(x => x.SetHiddenIndex(_CurrentIndex));
        }

        public virtual void FadeSwitch()
        {
            _Backgrounds.ToList().ForEach(x => x.FadeSwitch());
        }

        public Vector2 GetSliderInterval()
        {
            if (_ContainerSizeShift)
            {
                // With container shift, the interval moves back by shift and its lower bound is
                // floored at 0: index 2, step 0.25 and shift 0.5 give (0, 0.25), while without
                // shift index 2 gives (0.5, 0.75).
                Vector2 interval = new Vector2(_CurrentIndex * _Step - shift, _CurrentIndex * _Step + _Step - shift);
                if (interval.x < 0) interval.x = 0;
                return interval;

            }
            return new Vector2(_CurrentIndex * _Step, _CurrentIndex * _Step + _Step);
        }
    }
}
