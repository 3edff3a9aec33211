/*
 * Serializable state of one timer: its UTC deadline and string form, creation duration, last
 * computed seconds remaining and expiry flag.
 */
using System;

namespace Nordedor.Framework.Utils.TimeManazment
{
    [Serializable]
    public class TimerInfoVO
    {
        public string _Id;
        public DateTime _ExpirateDateTime;

        public string _ExpirateDateTimeString;

        public float _SecondsRemaining;
        public float _Duration;
        public bool _IsExpired;
    }
}
