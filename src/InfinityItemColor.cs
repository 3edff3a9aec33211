/*
 * A scroll-list entry whose Reload only defers to the base item. A click reports Index plus one to
 * the Sample1 singleton.
 */
using RenbeVik.InfinityScrollView;
using RenbeVik.Samples;
using UnityEngine;
using UnityEngine.UI;

public class InfinityItemColor : InfinityBaseItem {
    public Image image;
    public Text text;
    public override void Reload(InfinityScrollView _infinity, int _index) {
        base.Reload(_infinity, _index);
    }
    public void OnClick() {
        SingletonMono<Sample1>.Instance.OnClickItem(Index + 1);
    }
}
