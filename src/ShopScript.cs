/*
 * Runs the shop's rewarded-video button and a localized info popup. The popup grows from zero
 * height, stays for four seconds, then shrinks away. Start collapses it first, so the first show
 * grows from nothing.
 */
using UnityEngine;
using DG.Tweening;
using Tetris;
using Assets.Main.TicTacToeGlow.src.app.model;
using I2.Loc;
using Assets.External_Assets.Utils;
using UnityEngine.UI;

public class ShopScript : MonoBehaviour
{
    public GameObject _InfoPopup;
    public Text _InfoPopupText;

    private void Start()
    {
        _InfoPopup.transform.localScale = new Vector3(1, 0, 1);
    }


    public void WatchVideoClick()
    {
        Debug.Log("watchvideoad");
        SoundManager.Instance.PlayClickSound();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("VideoClicked");
        
        // A false result from showVideoAd means no video was shown, so the player gets the sorry
        // message instead.
        if (!AdHandler.GetInstance().showVideoAd())
        {

            ShowInfoPopup(ScriptLocalization.Sorry_no_videos_avaliable_now);
        }
    }

    public void ShowInfoPopup(string info)
    {
        _InfoPopupText.text = info;
        var sequence = DOTween.Sequence().SetTarget(_InfoPopup.transform);
        Tweener invisible = _InfoPopup.transform.DOScaleY(end: 1, duration: 1f).SetEase(Ease.OutSine);
        Tweener fromvis = _InfoPopup.transform.DOScaleY(end: 0, duration: .6f).SetEase(Ease.InSine);
        // Grow for 1 s, hold for 4 s, then shrink for 0.6 s: about 5.6 s in all.
        sequence.Append(invisible).AppendInterval(4f).Append(fromvis).Play();
    }

    public void HideInfo()
    {
        _InfoPopup.transform.DOKill();
        // Shrinks to zero height in 0.6 s with the same ease as the popup's own closing step.
        _InfoPopup.transform.DOScaleY(end: 0, duration: .6f).SetEase(Ease.InSine);
    }
}
