/*
 * Shows an on or off state by moving the _Toggle image to the local position of one of two marker
 * objects and swapping the toggle and background sprites. SetState records the state, then either
 * tweens the knob there over 0.1 seconds or snaps it at once, and finally calls SpriteSwap. Each
 * sprite array is used only when it holds exactly two entries: index 0 for on and index 1 for off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/**
 *  Toggle Button Switch
 */


public class ToggleButtonSwitch : MonoBehaviour
{ 
	public const bool STATE_ON = true;
	public const bool STATE_OFF = false;
	public Image _Toggle;
	public GameObject _TogglePositionOn;
	public GameObject _TogglePositionOff;
	public Image _Background;	
	public Sprite[] _ToggleSpriteSwap;	
	public Sprite[] _BackgroundSpriteSwap;
	public bool _state;

	public void SetState(bool state, bool animationEnabeld = true)
	{
		_state = state;		
		if(state == STATE_ON)
		{
			if(animationEnabeld)
			{
				_Toggle.transform.DOLocalMove(_TogglePositionOn.transform.localPosition, 0.1f);
			}
			else
			{
				_Toggle.transform.localPosition = _TogglePositionOn.transform.localPosition;				
			}
			SpriteSwap(STATE_ON);
		}
		// Since state is a bool, exactly one of the two branches runs.
		if(state == STATE_OFF)
		{
			if(animationEnabeld)
			{
				_Toggle.transform.DOLocalMove(_TogglePositionOff.transform.localPosition, 0.1f);
			}
			else
			{
				_Toggle.transform.localPosition = _TogglePositionOff.transform.localPosition;
			}
			SpriteSwap(STATE_OFF);
		}
	}

	void SpriteSwap(bool on)
	{
		if(_ToggleSpriteSwap.Length == 2)
		{
			_Toggle.sprite = on == STATE_ON ? _ToggleSpriteSwap[0] : _ToggleSpriteSwap[1];
		}
		if(_BackgroundSpriteSwap.Length == 2)
		{
			_Background.sprite = on == STATE_ON ? _BackgroundSpriteSwap[0] : _BackgroundSpriteSwap[1];
		}
	}
}
