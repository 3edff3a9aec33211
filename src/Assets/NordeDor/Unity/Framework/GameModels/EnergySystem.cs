/*
 * Serializable energy pool whose _Value setter keeps the refill countdown in step with the amount.
 * The countdown is zeroed when the pool is at or above _MaxValue. It is started from
 * _RefillInterval, if not already running, when the value drops below the maximum.
 */
using System;
using Assets.NordeDor.Unity.Framework.GameModels.Enums;
using UnityEngine;

namespace Assets.NordeDor.Unity.Framework.GameModels
{
    [Serializable]
    public class EnergySystem
    {
        public EnergySystemType _Type;

        [SerializeField] private int m_value;

        public int _MaxValue;

        public float _RefillInterval = 5 * 60;

        public float _TimeForRefreshRemainig;

        public int _RewardCount;

        public long _LastRefresh;

        public int _Value
        {
            get { return m_value; }
            set
            {
                m_value = value;
                if (m_value >= _MaxValue)
                {
                    _TimeForRefreshRemainig = 0;
                }
                else
                {
                    // Example: with a maximum of 5, setting 3 while the countdown is 0 starts it
                    // at 300; setting 2 while 120 remains keeps 120.
                    _TimeForRefreshRemainig = _TimeForRefreshRemainig <= 0
                        ? _RefillInterval
                        : _TimeForRefreshRemainig;
                }
            }
        }
    }
}
