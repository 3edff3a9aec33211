/*
 * Extends the Unity UI Button so that extra images switch to pressed sprites on press, and switch
 * back when the button becomes highlighted or normal.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.NordeDor.Unity.Framework.UI
{
  [System.Serializable]
  public class MultiImageButton : Button
		{
				public Image[] _AditionalGraphics;
				public Sprite[] _PressedSwitchSprites;
				private Sprite[] _baseSprites;
		private bool m_firstSwitch = true;
				protected override void DoStateTransition (SelectionState state, bool instant)
				{
						base.DoStateTransition (state, instant);
		

						switch (state) {
						case Selectable.SelectionState.Highlighted:
			  			if(!m_firstSwitch){
								for(int i = 0; i < _AditionalGraphics.Length;i++){
									_AditionalGraphics[i].sprite = _baseSprites[i];
								}
							}
								break;
						case Selectable.SelectionState.Normal:
			  			if(!m_firstSwitch){
							for(int i = 0; i < _AditionalGraphics.Length;i++){
								_AditionalGraphics[i].sprite = _baseSprites[i];
							}
			  			}
								break;
						case Selectable.SelectionState.Pressed:
			  			// The first press records each image's current sprite into _baseSprites,
			  			// and only then. Before that, the Highlighted and Normal cases skip
			  			// restoring because nothing has been recorded.
			  			if(m_firstSwitch){
							_baseSprites = new Sprite[_AditionalGraphics.Length];
						}
			  			for(int i = 0; i < _AditionalGraphics.Length;i++){
							if(m_firstSwitch){
								_baseSprites[i] = _AditionalGraphics[i].sprite;
							} 
							// _PressedSwitchSprites is indexed in step with _AditionalGraphics, so
							// it needs at least as many entries.
							_AditionalGraphics[i].sprite = _PressedSwitchSprites[i];
						}
						m_firstSwitch = false;
								break;
						}
				}
		}
}
