/*
 * Stretches, places and rotates a line GameObject between two points. SetPositions stores the
 * points and calls Refresh, which computes the length, optionally divides it by a reference width
 * and clamps it. Refresh applies the length as RectTransform width, sprite scale or transform
 * x-scale, falling back to the transform when the needed component is missing. It then places the
 * line at an alignment point along the segment and rotates it about Z to follow the segment. _Line
 * must be assigned before Refresh runs, and _Width and _Rotation only mirror the result for the
 * inspector.
 */
using Assets.Main.EditorAtributes;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using Object = System.Object;

namespace Assets.Main.src.app.specialOffer
{
    public partial class CustomLineRenderer : MonoBehaviour,IInspectable
    {
        public enum ScaleMode
        {
            RECTRANSFORM,
            TRANSFORM,
            SPRITE
        }

        public enum Align
        {
            CENTER,LEFT,RIGHT
        }

        public enum POSITIONING
        {
            LOCAL,WORLD, WOLD_TO_LOCAL
                
        }


        public ScaleMode _ScaleMode;

        public bool _OverrideWidth;

        /// <summary>
        /// A zero reference width makes the divided length infinite or NaN rather than throwing.
        /// </summary>
        [ConditionalHide("_OverrideWidth",true)]
        public float _NewReferenceWidth = 1;

        public bool _MinWidth;

        [ConditionalHide("_MinWidth", true)]
        public float _WidthMin;

        public bool _MaxWidth;

        [ConditionalHide("_MaxWidth", true)]
        public float _WidthMax = 100;


        public Align _SourceAlign;

        public GameObject _Line;

        public POSITIONING _Positioning;

        //InspectorOnly

        [Header("Output - readonly")]
        public float _Width;
        public Quaternion _Rotation;

        /// <summary>
        /// Should refresh all values
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        public void SetPositions(Vector3 start, Vector3 end)
        {
            _StartPosition = start;
            _EndPosition = end;

            Refresh();
        }

        /// <summary>
        /// Should refresh all values
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <param name="line"></param>
        public void SetPositions(Vector3 start, Vector3 end, GameObject line)
        {

            // Replaces the target object before the refresh, so later refreshes also act on this
            // line.
            _Line = line;

            SetPositions(start,end);

        }

        /// <summary>
        /// Recompute all settings
        /// </summary>
        [ShowAsButton("Refresh")]
        public void Refresh(Vector3 addRoatiton = new Vector3())
        {
            var start = _StartPosition;
            var end = _EndPosition;

            //Distance between start and end points
            var realWidth = Vector3.Distance(start, end);

            //Distance in Unit World Coordinates
            var transformWidth = _OverrideWidth ? realWidth/ _NewReferenceWidth : realWidth;

            // Min is applied before max, so when the minimum exceeds the maximum the maximum wins.
            if (_MinWidth && _WidthMin>transformWidth)
            {
                transformWidth = _WidthMin;
            }

            if (_MaxWidth && _WidthMax < transformWidth)
            {
                transformWidth = _WidthMax;
            }

            var resized = false;

            if (_ScaleMode == ScaleMode.RECTRANSFORM)
            {
                //check with rectTransform
                var rect = _Line.GetComponent<RectTransform>();

                if (rect != null)
                {
                    //set by rectTransform
                    rect.sizeDelta = new Vector2(transformWidth, rect.sizeDelta.y);

                    _Width = transformWidth;

                    resized = true;
                }
            }
            else if (_ScaleMode == ScaleMode.SPRITE)
            {
                //check Sprite Renderer
                var sr = _Line.GetComponent<SpriteRenderer>();

                if (sr != null && sr.sprite != null)
                {
                    // Example: a 100-pixel sprite without override gives w = 100, so length 3
                    // becomes x-scale 0.03; with override and a reference of 2, w = 0.02 and
                    // x-scale becomes 150.
                    var w = _OverrideWidth ? _NewReferenceWidth / sr.sprite.rect.width : sr.sprite.rect.width;

                    _Line.transform.localScale = new Vector3(transformWidth / w, _Line.transform.localScale.y, _Line.transform.localScale.z);

                    _Width = _Line.transform.localScale.x;

                    resized = true;
                }

            }

            // Also catches RECTRANSFORM or SPRITE when their component or sprite is missing, so
            // the line is always resized somehow.
            if (_ScaleMode == ScaleMode.TRANSFORM || !resized)
            {
                //Compute differences for start and end locations, set transform of Line game object
                _Line.transform.localScale = new Vector3(transformWidth, _Line.transform.localScale.y, _Line.transform.localScale.z);

                _Width = _Line.transform.localScale.x;

                resized = true;
            }

            //Compute Source Alignement

            var alignOption = GetAlignOption(_SourceAlign);

            //Compute coordinates percentages between points
            var pivot = MathHelper._pointOnLine(start, end, alignOption);

            if (_Positioning == POSITIONING.WORLD)
            {
                var world = pivot;
                _Line.transform.position = world;
                _LinePosition = world;
            }
            else if (_Positioning == POSITIONING.LOCAL)
            {
                var local = pivot;
                _Line.transform.localPosition = local;
                _LinePosition = local;
            }
            else
            {
                // WOLD_TO_LOCAL converts the pivot into the parent's space before assigning
                // it as the local position.
                var parent = _Line.transform.parent;
                var local = parent != null ? parent.InverseTransformPoint(pivot) : pivot;
                _Line.transform.localPosition = local;
                _LinePosition = local;
            }

            #region Angle Computations

            //Compute angle and set new transform
            var delta = end - start;

            // Atan2 returns radians and 57.29578 converts them to degrees; only X and Y are used,
            // so depth differences are ignored. Example: a delta of (3,4) gives about 53.13
            // degrees, plus the z of addRoatiton.
            var angle = Mathf.Atan2(delta.y, delta.x)*57.29578f + addRoatiton.z;

            var rotation = Quaternion.Euler(0, 0, angle);

            // Sets the world rotation, so any X or Y rotation the line had is replaced.
            _Line.transform.rotation = rotation;

            _Rotation = rotation;

            #endregion            
        }

        /// <summary>
        /// Convert to percents
        /// </summary>
        /// <param name="sourceAlign"></param>
        /// <returns></returns>
        private float GetAlignOption(Align sourceAlign)
        {
            if (sourceAlign == Align.CENTER) return 0.5f;

            if (sourceAlign == Align.LEFT) return 0f;

            return 1f;
        }
    }
}
