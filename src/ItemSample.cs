/*
 * Scroll item that shows the string at its index in the attached ListSample's listString.
 */
using RenbeVik.InfinityScrollView;
using RenbeVik.Samples;

using UnityEngine;
using UnityEngine.UI;
public class ItemSample : InfinityBaseItem
{
	public ListSample listSample;
	public Text text;
	public override void Reload(InfinityScrollView _infinity, int _index)
	{
		base.Reload(_infinity, _index);
		// With no list or an index past the end (for example index 5 with 5 strings), the text
		// keeps its previous value.
		if (listSample != null && listSample.listString.Count > Index)
		{
			text.text = listSample.listString[Index];
		}
	}
}
