/*
 * Shows a win count, optionally as a fraction of a target, and animates changes with a floating
 * addition label. Both animating methods move the label 35 units and fade it in over 0.3 s. When
 * the fade-in ends they update the main text and fade the label out over 0.7 s. They then snap the
 * label back by the same offset, so it starts from the same spot next time.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class WinScorePanelScript : MonoBehaviour
{
    public Text _WinsScore;
    public Text _WinsScoreAdditionLabel;
    
    public void ProcessScore(int wins, int winsNeeded = 0)
    {
        SetScore(wins,winsNeeded);
    }

    void SetScore(int wins, int winsNeeded)
    {
        // A target of 0 shows just the count; otherwise wins 3 with a target of 5 shows "3/5".
        _WinsScore.text = winsNeeded == 0 ? wins.ToString() : string.Format("{0}/{1}", wins, winsNeeded);
    }

    public void AnimateScore(bool win,int wins, int winsNeeded = 0, int previousWinsCount = 0)
    {
        // A loss with nothing to take away just updates the text, with no animation.
        if (!win && previousWinsCount == 0)
        {
            SetScore(wins,winsNeeded);
            return;
        }
        // A win always shows "+ 1". A loss with previousWinsCount 4 shows "- 4", and the label
        // drifts down instead of up.
        _WinsScoreAdditionLabel.text = win ? "+ 1" : "- " + previousWinsCount;

        var seq = DOTween.Sequence();
        seq.Append(_WinsScoreAdditionLabel.transform.DOBlendableLocalMoveBy(new Vector3(0, (win ? 35 : -35), 0), 1))
            .Join(_WinsScoreAdditionLabel.DOFade(1, 0.3f).OnComplete(() =>
            {
                SetScore(wins, winsNeeded);
                _WinsScoreAdditionLabel.DOFade(0, 0.7f);
            }))
            .Append(_WinsScoreAdditionLabel.transform.DOBlendableLocalMoveBy(new Vector3(0, (win ? -35 : 35), 0), 0))
            .Play();
    }

    public void SetCount(string wins)
    {
        _WinsScore.text = wins;
    }

    public void AnimateAddCount(string scoreText, int addition)
    {
        if (_WinsScoreAdditionLabel != null)
        {
            var plus = addition > 0;
            // Only positive additions get the "+ " prefix. An addition of 0 or -2 shows as "0" or
            // "-2" and moves the label down.
            _WinsScoreAdditionLabel.text = plus ? ("+ " + addition) : addition.ToString();
            var seq = DOTween.Sequence();
            seq.Append(_WinsScoreAdditionLabel.transform.DOBlendableLocalMoveBy(
                    new Vector3(0, plus ? 35f : -35, 0), 1))
                .Join(_WinsScoreAdditionLabel.DOFade(1, 0.3f).OnComplete(() =>
                {
                    _WinsScore.text = scoreText;
                    _WinsScoreAdditionLabel.DOFade(0, 0.7f);
                }))
                .Append(_WinsScoreAdditionLabel.transform.DOBlendableLocalMoveBy(
                    new Vector3(0, plus ? -35 : 35, 0), 0))
                .Play();
        }
        else
        {
            // Without an addition label the new text is set straight away, with no animation.
            _WinsScore.text = scoreText;
        }
    }
}
