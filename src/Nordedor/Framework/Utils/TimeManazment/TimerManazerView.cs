/*
 * Copies TimeManager's expired, running and first-time timer lists into public fields and rereads
 * them on each SignalRefresh. Start needs TimeManager.Init to have run, since Instance throws
 * otherwise. Changes that skip SignalRefresh, such as RemoveExpireted or Clear, leave these lists
 * outdated until the next dispatch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Nordedor.Framework.Utils.TimeManazment
{
    class TimerManazerView : MonoBehaviour
    {
        public List<TimerInfoVO> ExpiredItems;
        public List<TimerInfoVO> RunningItems;
        public List<TimerInfoVO> FirstTimeExpiredRequest;

        void Start()
        {
            TimeManager.Instance.SignalRefresh.AddListener(this.RefreshView);
            this.RefreshView();
        }

        void RefreshView()
        {
            this.ExpiredItems = TimeManager.Instance.GetExpiredIds();
            this.RunningItems = TimeManager.Instance.GetRunningIds();
            this.FirstTimeExpiredRequest = TimeManager.Instance.GetViewFirstTimeExpiredRequest();
        }

    }

}
