/*
 * Shows a fixed set of prebuilt symbol objects, keeping the first count active and deactivating
 * the rest. It then tweens the line's fill from empty to full.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Nordedor.Framework.Utils.Extensions;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
	public partial class StaticSymbolsToWinPanelScript : MonoBehaviour, ISymbolsToWinPanel
	{
		public GameObject[] _Symbols;
		public Image _Line;

		int m_symbolsToWin;
		Vector2? m_size;
		bool m_animate;

		//---------------------------------------------
		//public methods
		public void SetSymbolsToWin (int count, int playSymbol = -1, Vector2? size = null, bool animate = true)
		{
			m_symbolsToWin = count;
			m_size = size;
			m_animate = animate;

			// Resetting the fill first means the tween always starts from an empty line.
			_Line.fillAmount = 0;

			for (int i = 0; i < _Symbols.Length; i++) {

				if (i >= count) {
					_Symbols[i].Deactivate();
				}
				else {
					_Symbols[i].Activate();
					if(animate)
					{
						// Symbols are rewound to frame 1 only when animating.
						_Symbols[i].GetComponent<SpriteSheet>().GotoAndStop(1);
					}
				}

			}
				
			// A duration of zero fills the line at once when animation is off.
			_Line.DOFillAmount(1, m_animate ? 0.7f : 0f);

		}
	}
}
