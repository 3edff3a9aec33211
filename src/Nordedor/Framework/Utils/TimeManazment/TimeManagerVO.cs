/*
 * Serializable holder for the three timer maps that TimeManager edits: running, expired and
 * first-time expired. The expired and first-time maps share TimerInfoVO instances whenever a timer
 * expires.
 */
using System;
using System.Collections.Generic;

namespace Nordedor.Framework.Utils.TimeManazment
{
    [Serializable]
    public class TimeManagerVO
    {
        public Dictionary<string, TimerInfoVO> _ExpiredTimer = new Dictionary<string, TimerInfoVO>();
        public Dictionary<string, TimerInfoVO> _RunningTimer = new Dictionary<string, TimerInfoVO>();
        public Dictionary<string, TimerInfoVO> _FirstTimeExpiredRequestTimer = new Dictionary<string, TimerInfoVO>();
    }
}
