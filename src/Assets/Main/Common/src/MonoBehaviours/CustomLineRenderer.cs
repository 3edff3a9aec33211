/*
 * Stretches, places and rotates the _Line object so it spans _StartPosition to _EndPosition,
 * either through SetPositions or the inspector Refresh button. Refresh derives a width from the
 * endpoint distance, optionally rescaled and clamped. It applies that width through a
 * RectTransform size, a sprite-relative scale or a plain transform scale. It then positions the
 * line at a point chosen by _SourceAlign and turns it about z to face the end point. The applied
 * width, position and rotation are copied into the output fields.
 */
using Assets.Main.EditorAtributes;
using UnityEngine;

namespace Assets.Main.Common.src.MonoBehaviours
{
	public class CustomLineRenderer : MonoBehaviour, IInspectable
	{
	    public enum ScaleMode
	    {
		    RECTRANSFORM,
		    TRANSFORM,
		    SPRITE,
	    }
		public ScaleMode _ScaleMode;

	    [ConditionalHide("_OverrideWidth", true)]
	    public float _NewReferenceWidth = 1.0f;

	    public bool _OverrideWidth;

		public bool _MinWidth;
		[ConditionalHide("_MinWidth", true)]
		public float _WidthMin;

		[ConditionalHide("_MaxWidth", true)]
		public float _WidthMax = 100;
		public bool _MaxWidth;

		public enum Align
		{
			CENTER,
			LEFT,
			RIGHT
		}

		public Align _SourceAlign;

		public Vector3 _StartPosition;
		public Vector3 _EndPosition;
		public GameObject _Line;

	    public enum POSITIONING
	    {
		    LOCAL,
		    WORLD,
		    WOLD_TO_LOCAL,
	    }
		public POSITIONING _Positioning;

		[Header("Output - readonly")]
		public float _Width;
		public Vector3 _LinePosition;
		public Quaternion _Rotation;

		public void SetPositions(Vector3 start, Vector3 end)
		{
			_StartPosition = start;
			_EndPosition = end;
			Refresh();
		}

		public void SetPositions(Vector3 start, Vector3 end, GameObject line)
		{
			_Line = line;
			SetPositions(start, end);
		}

		[ShowAsButton("Refresh")]
		public void Refresh(Vector3 addRoatiton = new Vector3())
		{
			Vector3 start = _StartPosition;
			Vector3 end = _EndPosition;

			// Example: start (0,0,0) and end (3,4,0) give 5; with _OverrideWidth and a reference
			// of 2 the width becomes 2.5.
			float fullWidth = Vector3.Distance(start, end);
			float width = _OverrideWidth ? (fullWidth / _NewReferenceWidth) : fullWidth;

			// The minimum is applied before the maximum, so with both flags on and _WidthMin above
			// _WidthMax the maximum wins.
			if (_MinWidth && _WidthMin > width)
			    width = _WidthMin;

		    if (_MaxWidth && _WidthMax < width)
			    width = _WidthMax;

			bool scaleSucess = false;
		    if (_ScaleMode == ScaleMode.RECTRANSFORM)
		    {
			    RectTransform rect = _Line.GetComponent<RectTransform>();
			    if (rect != null)
			    {
				    rect.sizeDelta = (new Vector2(width, rect.sizeDelta.y));
				    _Width = width;
			        scaleSucess = true;
			    }
		    }
		    else if (_ScaleMode == ScaleMode.SPRITE)
		    {
		        SpriteRenderer sprite = _Line.GetComponent<SpriteRenderer>();
		        if (sprite != null && sprite.sprite != null)
		        {
		            // With _OverrideWidth the divisor is _NewReferenceWidth over the sprite's
		            // pixel width, not the pixel width itself.
		            float spriteWidth = _OverrideWidth ? (_NewReferenceWidth/sprite.sprite.rect.width) : sprite.sprite.rect.width;
		            _Line.transform.localScale = (new Vector3(width / spriteWidth, _Line.transform.localScale.y, _Line.transform.localScale.z));
		            _Width = _Line.transform.localScale.x;
		            scaleSucess = true;
		        }
		    }

		    // Also used as the fallback when the chosen mode's component or sprite is missing, so
		    // the line still gets scaled.
		    if (_ScaleMode == ScaleMode.TRANSFORM || scaleSucess == false)
		    {
		        _Line.transform.localScale = (new Vector3(width, _Line.transform.localScale.y, _Line.transform.localScale.z));
		        _Width = _Line.transform.localScale.x;
		        scaleSucess = true;
            }

			float alignOption = GetAlignOption(_SourceAlign);
			// LEFT passes 0, CENTER 0.5 and RIGHT 1 as the factor along start to end; the result
			// becomes the line's position.
			Vector3 middle = MathHelper._pointOnLine(start, end, alignOption);
			if (_Positioning == POSITIONING.WORLD)
			{
				_Line.transform.position = (_LinePosition = middle);
			}
			else if (_Positioning == POSITIONING.LOCAL)
			{
				_Line.transform.localPosition = (_LinePosition = middle);
			}
			else
			{
				Transform parent = _Line.transform.parent;
				// For WOLD_TO_LOCAL the point is treated as world space and converted into the
				// parent's local space; with no parent it is used unchanged.
				_Line.transform.localPosition = (_LinePosition = parent != null ? parent.InverseTransformPoint(middle) : middle);
			}

		    Vector3 angle = end - start;
		    // Example: a direction of (3,4) gives about 53.13 degrees.
		    var rotation = (Mathf.Atan2(angle.y, angle.x) * Mathf.Rad2Deg) + addRoatiton.z;
			_Line.transform.rotation = (_Rotation = Quaternion.Euler(0, 0, rotation));
		}

		/// <summary>
		/// Any value other than CENTER or LEFT maps to 1.
		/// </summary>
		private float GetAlignOption(Align sourceAlign)
		{
			if (sourceAlign == Align.CENTER)
				return 0.5f;
		    if (sourceAlign == Align.LEFT)
		        return 0f;
		    return 1.0f;
		}
	}
}
