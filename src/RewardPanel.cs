/*
 * Animates a score reward as the count of a text label, with point graphics flying between that
 * label and a score destination. A positive score counts the reward text down to zero, and each
 * step sends a point that adds 1 at the destination. A negative score counts the destination down,
 * and its points fly back to the reward text. The destination is _RewardDestination when set;
 * otherwise it is the player panel's score label. Update scales the panel away and dispatches
 * REWARD_ADDED_SIGNAL once the reward text count reaches zero. Flush skips the remaining animation
 * by sending the remaining points at once.
 */
using Assets.NordeDor.Unity.Framework.Screen.engine;
using Assets.NordeDor.Unity.Framework.UI;
using DG.Tweening;
using strange.extensions.context.api;
using strange.extensions.signal.impl;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.ObjectPooling;
using UnityEngine;
using UnityEngine.UI;

public partial class RewardPanel : MonoBehaviour
{

    /// <summary>
    /// Dispatched once per AnimateScrore call, from Update, when the reward count reaches zero.
    /// </summary>
    public Signal REWARD_ADDED_SIGNAL = new Signal();

    public Text _RewardSign;

    public CountingTextAnimation _RewardText;

    public CountingTextAnimation _RewardDestination;

    public Color _RewardColor;

    /// <summary>
    /// True for a negative score; chooses the destination-side count-down path.
    /// </summary>
    private bool m_substractReward;

    /// <summary>
    /// Keeps the zero-count signal and shrink from repeating on every frame after the count reaches
    /// zero.
    /// </summary>
    private bool m_Finished = false;

    public void AnimateScrore(int score)
    {
        //Set initial values
        _RewardText.text = score <= 0 ? "0" : score.ToString();
        m_Finished = false;
        // A zero score hides the panel and starts no animation.
        gameObject.SetActive(score != 0);
        _RewardSign.gameObject.SetActive(score > 0);
        m_substractReward = score < 0;

        if (score != 0)
        {
            if (!m_substractReward)
            {
                // After a 0.7 s delay, counts the text from the score down to 0 over 1.5 s; each
                // change spawns a point toward the destination.
                _RewardText.WithAnimationTime(1.5f)
                    .WithDealay(0.7f)
                    .AddChangeCallback(SpawnPositiveScorePoint)
                    .SetNewCount(0);
            }
            else
            {
                if (_RewardDestination != null)
                {
                    _RewardDestination.WithAnimationTime(0.7f)
                        .WithDealay(0.7f)
                        .AddChangeCallback(SpawnNegativeScorePoint)
                        .AddCount(score);

                    // The player's score label also takes the negative amount directly, besides
                    // the animated destination.
                    PlayerAndNavigationPanelScript._Instance._ScoreLabel.AddCount(score, false);
                }
                else
                {
                    PlayerAndNavigationPanelScript._Instance._ScoreLabel.WithAnimationTime(0.7f)
                        .WithDealay(0.7f)
                        .AddChangeCallback(SpawnNegativeScorePoint)
                        .AddCount(score);
                }
            }
        }
    }

    void SpawnPositiveScorePoint(int diff)
    {
        var point = PoolableGameObjectFactory.GetInstance<PoolablePointGraphic>("Prefabs/PoolablePointGraphic");
        point.SetSize(new Vector2(60, 60))
            .SetSprite(DynamicSpritesHolder._Instance.GetScorePoint())
            .SetColor(_RewardColor)
            .AddMoveFinishedCallback(() =>
            {
                if (_RewardDestination != null)
                {
                    _RewardDestination.AddCount(1, false);
                }
                // Each arriving point adds 1 to the player score, and also to _RewardDestination
                // when one is set.
                PlayerAndNavigationPanelScript._Instance.AddScore(1);
            })
            .MoveLocal(new Vector3(_RewardText.transform.position.x,
                    _RewardText.transform.position.y,
                    -20),
                GetScorePlaceholderPosition());
    }

    /// <summary>
    /// Both ends of a flight use z = -20.
    /// </summary>
    Vector3 GetScorePlaceholderPosition()
    {
        if (_RewardDestination != null)
        {
            return new Vector3(_RewardDestination.transform.position.x,
                _RewardDestination.transform.position.y,
                -20);
        }

        return new Vector3(PlayerAndNavigationPanelScript._Instance._ScoreLabel.transform.position.x,
            PlayerAndNavigationPanelScript._Instance._ScoreLabel.transform.position.y,
            -20);
    }

    void SpawnNegativeScorePoint(int diff)
    {
        var point = PoolableGameObjectFactory.GetInstance<PoolablePointGraphic>("Prefabs/PoolablePointGraphic");
        point.SetSize(new Vector2(60, 60))
            .SetSprite(DynamicSpritesHolder._Instance.GetScorePoint())
            .SetColor(_RewardColor)
            .AddMoveFinishedCallback(() =>
            {
                // Each point that arrives back takes 1 from the reward text.
                _RewardText.AddCount(-1, false);
            })
            .MoveLocal(GetScorePlaceholderPosition(),
                new Vector3(_RewardText.transform.position.x,
                    _RewardText.transform.position.y,
                    -20));

    }

    public bool Flush()
    {
        // Returns false and does nothing when no count is left to animate.
        if (_RewardText.Difference() > 0)
        {
            _RewardText.Stop();
            for (int difference = 0; difference < _RewardText.Difference(); ++difference)
            {
                // A count that is not increasing is the positive-reward count-down, so it sends
                // positive points; otherwise it sends negative ones.
                if (!_RewardText._Increase)
                {
                    SpawnPositiveScorePoint(0);
                } else   {
                    SpawnNegativeScorePoint(0);
                }
            }
            return true;
        }

        return false;
    }

    void Update()
    {
        // Only an active panel changes its scale or signals.
        if (gameObject.activeSelf == true)
        {
            if (_RewardText._Count == 0 && !m_Finished)
            {
                transform.DOScale(Vector3.zero, 0.3f);
                REWARD_ADDED_SIGNAL.Dispatch();
                m_Finished = true;
            } else if (!m_Finished)
            {
                transform.DOScale(Vector3.one, 0.3f);
            }
        }
    }
}
