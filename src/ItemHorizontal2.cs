/*
 * Scroll item that labels itself with its one-based position and sends that same number to Sample2
 * when tapped.
 */
using RenbeVik.InfinityScrollView;
using RenbeVik.Samples;

using UnityEngine;
using UnityEngine.UI;
public class ItemHorizontal2 : InfinityBaseItem
{
	public Image image;
	public Text text;
	public override void Reload(InfinityScrollView _infinity, int _index)
	{
		base.Reload(_infinity, _index);
		// Index counts from zero, so item 0 shows 1.
		text.text = (Index + 1).ToString();
	}

	public void OnClick()
	{
		Sample2.Instance.OnClickItem(Index + 1);
	}
}
