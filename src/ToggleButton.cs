/*
 * Swaps the Image sprite on its own GameObject between two sprites. The first sprite's state is
 * active until SwitchState flips it or SetIsFirstStateActive sets it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToggleButton : MonoBehaviour
{
	
	public Sprite FirstSprite;
	public Sprite SecondSprite;
	
	private bool _firstStateActive = true;

	public void SwitchState(){
		// The flag flips before the sprite is chosen, so the first call from the initial state
		// shows SecondSprite.
		_firstStateActive = !_firstStateActive;
		
		if(_firstStateActive){
			gameObject.GetComponent<Image>().sprite = FirstSprite;
		} else{
			gameObject.GetComponent<Image>().sprite = SecondSprite;
		}
	}
	
	public void SetIsFirstStateActive(bool isFirstStateActive){
		if(isFirstStateActive){
			_firstStateActive = true;
			gameObject.GetComponent<Image>().sprite = FirstSprite;
		} else{
			_firstStateActive = false;
			gameObject.GetComponent<Image>().sprite = SecondSprite;
		}
	}
	
}
