/*
 * On Start, builds one DOTween sequence that adds the selected shake, bounce and fade-blink tweens
 * for each transform in turn. Optional pauses come before the first object and after each one. The
 * sequence loops _Reapeat times, where -1 loops forever.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class GenericTweenAnimation : MonoBehaviour
{
	public float _AnimationDelay;
	public float _StartDelay;
	public float _AnimationTime;
	public Transform[] _AnimaionObjects;
	public bool _Shake;
	public bool _Bounce;
	public bool _Blink;
	public int _Reapeat = -1;

	public void Start()
	{
		Sequence animationSequnece = DOTween.Sequence();
		if (_StartDelay > 0)
		{
			animationSequnece.AppendInterval(_StartDelay);
		}

		foreach (Transform trans in _AnimaionObjects)
		{
			if (_Shake)
			{
				AddShake(animationSequnece, trans);
			}

			if (_Bounce)
			{
				AddBounce(animationSequnece, trans);
			}

			if (_Blink)
			{
				AddBlink(animationSequnece, trans);
			}

			if (_AnimationDelay > 0)
			{
				animationSequnece.AppendInterval(_AnimationDelay);
			}
		}

		animationSequnece.Play().SetLoops(_Reapeat);
	}

	public void AddShake(Sequence animationSequnece, Transform trans)
	{
		// A non-negative _AnimationDelay appends the tween after the previous ones; a negative one
		// joins it to run alongside them.
		if (_AnimationDelay >= 0)
		{
			animationSequnece.Append(trans.DOShakeRotation(_AnimationTime));
		}
		else
		{
			animationSequnece.Join(trans.DOShakeRotation(_AnimationTime));
		}
	}

	public void AddBounce(Sequence animationSequnece, Transform trans)
	{
		if (_AnimationDelay >= 0)
		{
			// The bounce grows to 1.15 and back to 1, each step taking half of _AnimationTime.
			// With a negative delay only the grow is joined, and the shrink still follows in
			// order.
			animationSequnece.Append(trans.DOScale(new Vector3(1.15f, 1.15f, 1.15f), _AnimationTime/2));
			animationSequnece.Append(trans.DOScale(new Vector3(1, 1, 1), _AnimationTime/2));
		}
		else
		{
			animationSequnece.Join(trans.DOScale(new Vector3(1.15f, 1.15f, 1.15f), _AnimationTime/2));
			animationSequnece.Append(trans.DOScale(new Vector3(1, 1, 1), _AnimationTime/2));
		}
	}

	public void AddBlink(Sequence animationSequnece, Transform trans)
	{
		Image image = trans.GetComponent<Image>();
		if (image != null)
		{
			if (_AnimationDelay >= 0)
			{
				animationSequnece.Append(image.DOFade(0, _AnimationTime/2));
				animationSequnece.Append(image.DOFade(1, _AnimationTime/2));
			}
			else
			{
				animationSequnece.Join(image.DOFade(0, _AnimationTime/2));
				animationSequnece.Append(image.DOFade(1, _AnimationTime/2));
			}
		}
	}
}
