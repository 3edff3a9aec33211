using System.Collections.Generic;
using System.Linq;
using Assets.Main.Common.src.GameModels;
using Assets.Main.src.app.utils.timeoutManager;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public class RewardBoxPanel : MonoBehaviour
    {
        public Animator _BoxAnimator;
        public ParticleSystem _RewadrdSpawnPArticles;
        public RewardLayout _RewardLayout;
        public SoundEffect _OpenEffect;
        public Button _OpenButon;

        private IEnumerable<Reward> m_rewards;

        public void Init(IEnumerable<Reward> rewards) {
            m_rewards = rewards;
        }

        void OnEnable() {
			_OpenButon.gameObject.Deactivate ();
			AnimateContainer ();
        }

        private void AnimateContainer() {
            _RewardLayout.Clear();
            _BoxAnimator.transform.DOLocalMoveX(0,0);
            _BoxAnimator.SetTrigger("Land");
            TimeoutSingleton.Add(0.8f, () => _OpenButon.gameObject.Activate()); 
        }

        public void Open() {
            _BoxAnimator.SetTrigger("Open");
            _OpenEffect.Play();
            _OpenButon.gameObject.Deactivate();
        }


        public void Uncover() {
            Log.Debug("Uncover");
            for (int i = 0 ; i < m_rewards.Count() ; i++)
            {
                if (i == 0)
                {
                    _RewadrdSpawnPArticles.Emit(1);
                }
                else
                {
                    TimeoutSingleton.Add(i * Random.Range(0.15f, 0.3f), () => _RewadrdSpawnPArticles.Emit(1));
                }
            }
            TimeoutSingleton.Add(0.9f, () => 
                {
                _BoxAnimator.transform.DOLocalMoveX(-400, 0.2f)
                 .OnComplete(() => _BoxAnimator.SetTrigger("Hide"));
                }
                ); 
            TimeoutSingleton.Add( 1.5f, () => _RewardLayout.SpawnRewards(m_rewards));  
        }
    }
}
