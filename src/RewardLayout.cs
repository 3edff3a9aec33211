/*
 * Lays out reward cards in a horizontal row and animates them in one after another. Each card is
 * placed at its index times the card width. The content is slid left by half of that, so the row
 * stays centred. Start must cache the card width before SpawnRewards runs. CollectRewards claims
 * every spawned reward and closes the popup.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Main.Common.src.Prefabs;
using DG.Tweening;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;
using UnityEngine.UI;

public class RewardLayout : MonoBehaviour {

    /// <summary>
    /// Holds the spawned cards so CollectRewards can claim them; Clear empties it.
    /// </summary>
    private List<RewardPrefab> m_rewards = new List<RewardPrefab>();

    public Transform _Content;

    public Button _CollectButton;

    public GameObject _RewardPrefab;

    private float m_rewardWidth;

    // Use this for initialization
    private void Start () {
        // The card width comes from the prefab's sizeDelta; if SpawnRewards runs before Start, the
        // width is 0 and all cards stack at x = 0.
        m_rewardWidth = _RewardPrefab.GetComponent<RectTransform>().sizeDelta.x;
        Log.Debug(m_rewardWidth);
    }

    public void SpawnRewards(IEnumerable<Reward> rewards)
    {
        // Resets the content's x before spawning, because Spawn moves it left as cards are added.
        _Content.localPosition = new Vector3(0,_Content.localPosition.y,_Content.localPosition.z);
        StartCoroutine(Spawn(rewards));
    }

    public void Clear()
    {
        // Hides the collect button by scaling it to zero; nothing in this class scales it back.
        _CollectButton.transform.localScale = Vector3.zero;
        foreach (Transform x in _Content)
        {
            Destroy(x.gameObject);
        }
        m_rewards.Clear();
    }

    private IEnumerator Spawn(IEnumerable<Reward> rewards)
    {
        Sequence sequence = DOTween.Sequence();
        foreach (var x in rewards)
        {
            var reward = x;
            GameObject instance = Instantiate(_RewardPrefab, _Content);
            m_rewards.Add(instance.GetComponent<RewardPrefab>());
            RewardPrefab rewardPrefab = instance.GetComponent<RewardPrefab>();
            rewardPrefab.SetReward(reward);

            //Prefab width
            float offset = m_rewardWidth;

            //Set prefab position
            instance.transform.localPosition = new Vector3((offset * (_Content.childCount - 1)),
                instance.transform.localPosition.y, instance.transform.localPosition.z);

            //Animate prefab spawn 
            sequence.Append(instance.transform.DOPunchScale(new Vector3(0.1f, 0.1f), 0.5f));

            //Animate content position
            sequence.Join(_Content.transform.DOLocalMoveX((-offset / 2) * (_Content.childCount - 1), 0.5f));
        }


        yield return sequence.WaitForCompletion();
    }

    public void CollectRewards()
    {
        // Calls ClaimReward on each card in spawn order.
        m_rewards.ForEach(x =>
        {
            x.ClaimReward();    
        });

        Assets.NordeDor.Unity.Framework.Screen.engine.ScreenHolder.Instance.CloseLastPopup();
    }
}
