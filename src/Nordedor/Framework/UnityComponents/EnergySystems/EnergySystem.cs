/*
 * Holds one energy pool's serializable state: current and maximum units, seconds per refilled
 * unit, the countdown to the next unit, the last refresh time in ticks, and an unlimited flag.
 * Writing _Value also keeps the countdown consistent, so callers change energy through the
 * property. Clone copies every field, which lets configured templates be turned into fresh working
 * copies.
 */
using System;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.EnergySystems {
    [Serializable]
    public class EnergySystem {
        /// <summary>
        /// Type of support potions
        /// </summary>
        public EnergySystemType _Type;
        /// <summary>
        /// Current value of this potions
        /// </summary>
        [SerializeField]
        int m_value;
        public int _Value {
            get { return m_value; }
            // For example, with max 10 and a stopped countdown, spending from 10 to 9 starts the
            // countdown at the full 300 seconds. If a countdown of 120 is already running, it
            // stays at 120. Reaching 10 again sets it to 0.
            set {
                m_value = value;
                if(m_value >= _MaxValue) {
                    //Reset time
                    _TimeForRefreshRemainig = 0;
                } else {
                    _TimeForRefreshRemainig = _TimeForRefreshRemainig <= 0 ? _RefillInterval : _TimeForRefreshRemainig;
                }
            }
        }
        /// <summary>
        /// Max count of these potions
        /// </summary>
        public int _MaxValue;
        /// <summary>
        /// Seconds needed to refill one unit
        /// </summary>
        public float _RefillInterval = 300; // 5*60 = five min
        /// <summary>
        /// Seconds remaining until the next unit is refilled
        /// </summary>
        public float _TimeForRefreshRemainig;
        public int _RewardCount;
        /// <summary>
        /// When app isn't ligting this system calculates how much time passed
        /// </summary>
        public long _LastRefresh;
        /// <summary>
        /// If this energy is unlimited, the player can play without energy count
        /// </summary>
        public bool _Unlimited;
        /// <summary>
        /// Clone for resetable battery system
        /// </summary>
        /// <returns></returns>
        public EnergySystem Clone() {
            EnergySystem _clone = new EnergySystem();
            _clone._Type = _Type;
            // The backing field is assigned directly, so the setter does not touch the countdown
            // copied on the next lines.
            _clone.m_value = m_value;
            _clone._MaxValue = _MaxValue;
            _clone._RefillInterval = _RefillInterval;
            _clone._TimeForRefreshRemainig = _TimeForRefreshRemainig;
            _clone._RewardCount = _RewardCount;
            _clone._LastRefresh = _LastRefresh;
            _clone._Unlimited = _Unlimited;
            return _clone;
        }
    }
}
