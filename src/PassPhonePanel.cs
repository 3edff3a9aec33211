/*
 * Scales in a pass-the-phone prompt whose icon sweeps from x -80 to 80 every second on an endless
 * loop until Hide kills it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class PassPhonePanel : MonoBehaviour {
    public Image _PhoneIcon;

    public void Show()
    {
        transform.DOScale(Vector3.one, 0.3f);
        _PhoneIcon.transform.localPosition = new Vector3(-80, 0, 0);
        _PhoneIcon.transform.DOLocalMoveX(80, 1).SetLoops(-1);
    }

    public void Hide()
    {
        transform.DOScale(Vector3.zero, 0.2f);
        _PhoneIcon.transform.DOKill();
    }
}
