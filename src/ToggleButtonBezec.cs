/*
 * Switches a slider toggle on or off. SetState stores _state, moves the knob to the on or off
 * anchor, either with a 0.1-second DOTween move or instantly, and swaps the knob and background
 * sprites.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ToggleButtonBezec : MonoBehaviour {
	
	public const bool STATE_ON = true;
	public const bool STATE_OFF = false;

	public Image _Toggle;
	public GameObject _TogglePositionOn;
	public GameObject _TogglePositionOff;
	public Image _Background;
	public Sprite[] _ToggleSpriteSwap;
	public Sprite[] _BackgroundSpriteSwap;

	public bool _state; 
	
	public void SetState(bool state ,bool animationEnabeld = true)
	{
		_state = state;
		if (state)
		{
			if (animationEnabeld)
			{
				// DOMove targets the anchor's world position.
				_Toggle.transform.DOMove(_TogglePositionOn.transform.position, 0.1f);
			}
			else
			{
				_Toggle.transform.position = _TogglePositionOn.transform.position;				
			}
			SpriteSwap(true);
		}
		if (state == false)
		{
			if (animationEnabeld)
			{
				_Toggle.transform.DOMove(_TogglePositionOff.transform.position, 0.1f);
			}
			else
			{
				_Toggle.transform.position = _TogglePositionOff.transform.position;				
			}
			SpriteSwap(false);
		}
	}

	private void SpriteSwap(bool on)
	{
		// Each swap array needs exactly two sprites, index 0 for on and 1 for off; any other
		// length leaves that sprite unchanged.
		if (_ToggleSpriteSwap.Length == 2)
		{
			_Toggle.sprite = on ? _ToggleSpriteSwap[0] : _ToggleSpriteSwap[1];
		}
		if (_BackgroundSpriteSwap.Length == 2)
		{
			_Background.sprite = on ? _BackgroundSpriteSwap[0] : _BackgroundSpriteSwap[1];
		}
	}
}
