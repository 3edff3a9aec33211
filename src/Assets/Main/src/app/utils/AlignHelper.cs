/*
 * Arranges the direct children of this object in a grid with rows of _ItemsWidth items, starting
 * at _StartX/_StartY with fixed spacing and skipping any child in the ignore list. It runs in edit
 * mode too, but positions change only when RefreshPosition is called while _Enabled is set.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Main.src.app.utils {
    [ExecuteInEditMode]
    public class AlignHelper : MonoBehaviour {
        public Transform[] _IgnoreListTransforms;
        public float _SpaceWidth;
        public float _SpaceHeight;
        public int _ItemsWidth = 1;
        public float _StartX;
        public float _StartY;
        public bool _Enabled;
        public bool _CenterX = false;

        public void RefreshPosition() {
            if (_Enabled) {
                // This includes inactive children and deeper descendants, and the parent check
                // below keeps only direct children.
                Transform[] transforms = GetComponentsInChildren<Transform>(true);
                List<Transform> transformItems = new List<Transform>();

                for (int i = 0; i < transforms.Length; i++) {
                    Transform item = transforms[i];
                    if (item.parent == gameObject.transform && IndexOf(_IgnoreListTransforms, item) == -1) {
                        transformItems.Add(item);
                    }
                }

                float fx = 0;
                // Centers the first row on x = 0. With 3 items per row and spacing 100, fx = -150
                // + 50 = -100, giving x values of -100, 0 and 100.
                if (_CenterX) {
                    int p = transformItems.Count;
                    // When there are fewer items than a full row, only the items present are
                    // centered.
                    if (transformItems.Count >= _ItemsWidth) {
                        p = _ItemsWidth;
                    }

                    fx -= ((p * _SpaceWidth) * .5f);
                    fx += (_SpaceWidth * .5f);
                }


                for (int i = 0; i < transformItems.Count; i++) {
                    Transform item = transformItems[i];
                    // The column is i % _ItemsWidth and the row is i / _ItemsWidth, so _ItemsWidth
                    // must be at least 1. With a positive _SpaceHeight, each new row sits higher
                    // in y.
                    item.localPosition = new Vector3(fx + _StartX +
                                                     ((i % _ItemsWidth) * _SpaceWidth), _StartY +
                                                                                        ((i / _ItemsWidth) *
                                                                                         _SpaceHeight), 0);
                }
            }
        }

        /// <summary>
        /// Searches linearly by reference and returns -1 when the item is absent. The ignore array
        /// must not be null.
        /// </summary>
        public int IndexOf(Transform[] array, Transform item) {
            for (int i = 0; i < array.Length; i++) {
                if (array[i] == item) {
                    return i;
                }
            }

            return -1;
        }
    }
}
