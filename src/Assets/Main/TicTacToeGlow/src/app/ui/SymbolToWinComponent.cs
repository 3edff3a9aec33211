/*
 * Shows the cross panel or the circle panel for a tile type. It sets how many items both align
 * helpers lay out, sizes the line to match, and then repositions both helpers.
 */
using UnityEngine;
using DG.Tweening;

using Nordedor.Framework.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine.UI;
using Assets.Main.TicTacToeGlow.src.game;

namespace Assets.Main.TicTacToeGlow.src.app.ui
{
	public class SymbolToWinComponent : MonoBehaviour
	{

		public Assets.Main.src.app.utils.AlignHelper _AlignCross;
		public Assets.Main.src.app.utils.AlignHelper _AlignCircle;

		public GameObject _CirclesPanel;
		public GameObject _CrossPanel;

		public Image _Line;


		//---------------------------------------------
		//private methods

		void Awake()
		{
		}

		//---------------------------------------------
		//public methods

		public void SetSymbolToWin(int type, int symbol)
		{
			// Any type other than TYPE_CROSS shows the circle panel.
			if(type == Tile.TYPE_CROSS)
			{
				_CirclesPanel.SetActive(false);
				_CrossPanel.SetActive(true);
			}
			else
			{
				_CirclesPanel.SetActive(true);
				_CrossPanel.SetActive(false);
			}
				
			_AlignCircle._ItemsWidth = symbol;
			_AlignCross._ItemsWidth = symbol;

			// Width is 27 per gap between symbols plus 5. For example, symbol 3 gives 27×2+5 = 59
			// by 77.
			_Line.GetComponent<RectTransform>().sizeDelta = new Vector2(27 * (symbol - 1) + 5, 77);

			// Refreshing comes after _ItemsWidth is set, so both helpers lay out the new count.
			_AlignCross.RefreshPosition();
			_AlignCircle.RefreshPosition();
		}
	}
}
