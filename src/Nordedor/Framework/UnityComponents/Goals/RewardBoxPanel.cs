/*
 * Plays a reward box sequence: on enable the box snaps back, lands and shows the open button after
 * 0.8 s. Open plays the open animation and sound. Uncover emits one particle per reward, slides
 * the box away and then lays out the rewards, which come from Init and must be set before Uncover
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.UI;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class RewardBoxPanel : MonoBehaviour
    {
        public Animator _BoxAnimator;
        public ParticleSystem _RewadrdSpawnPArticles;
        public RewardLayout _RewardLayout;
        public SoundEffect _OpenEffect;
        public Button _OpenButon;

        private IEnumerable<Reward> m_rewards;

        public void Init(IEnumerable<Reward> rewards)
        {
            m_rewards = rewards;
        }

        private void OnEnable()
        {
            _OpenButon.gameObject.Deactivate();
            AnimateContainer();
        }

        private void AnimateContainer()
        {
            _RewardLayout.Clear();

            // A zero-duration move puts the box back at x 0, undoing the slide to the left done by
            // an earlier Uncover.
            _BoxAnimator.transform.DOLocalMoveX(0, 0);
            _BoxAnimator.SetTrigger("Land");

            TimeoutSingleton.Add(0.8f, () => { _OpenButon.gameObject.Activate(); });
        }

        public void Open()
        {
            _BoxAnimator.SetTrigger("Open");
            _OpenEffect.Play();
            _OpenButon.gameObject.Deactivate();
        }

        public void Uncover()
        {
            Log.Debug("Uncover");
            for (int i = 0; i < m_rewards.Count(); i++)
            {
                if (i == 0)
                {
                    _RewadrdSpawnPArticles.Emit(1);
                }
                else
                {
                    // Reward i is delayed by i times a random 0.15–0.3 s, so reward 2 fires
                    // between 0.3 and 0.6 s; the factor is drawn per reward, so the emissions need
                    // not come in order.
                    TimeoutSingleton.Add(i*UnityEngine.Random.Range(0.15f, 0.3f), () => { _RewadrdSpawnPArticles.Emit(1); });
                }
            }


            TimeoutSingleton.Add(0.9f,
                () =>
                {
                    _BoxAnimator.transform.DOLocalMoveX(-400, 0.2f).OnComplete(()=>
                    {
                        _BoxAnimator.SetTrigger("Hide");
                    });

                });


            // Rewards appear at 1.5 s, after the box has started sliding out at 0.9 s.
            TimeoutSingleton.Add(1.5f, () =>
            {

                _RewardLayout.SpawnRewards(m_rewards);
            });
        }
    }
}
