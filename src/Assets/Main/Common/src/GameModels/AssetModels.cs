/*
 * Serializable value objects for saved state: an update check, cross-promo counters, daily-bonus
 * pickup progress and a wrapped DateTime.
 */
using System;

namespace Assets.Main.Common.src.GameModels
{
    [Serializable]
    public class CheckUpdateVO
    {
        public bool _RewardedUpdate;
        public int _OldVersion;
    }

    [Serializable]
    public class CrossPromoVO
    {
        public int ImpressionTotal;
        /// <summary>
        /// Starts at -1 rather than the int default of 0 until code assigns another value.
        /// </summary>
        public int InstallState = -1;
    }

    [Serializable]
    public class DailyBonusStateVO
    {
        public DateTime _LastPickup;

        public int _ConsecutiveDaysPicked;
    }

    [Serializable]
    public class DateTimeSerializeVO
    {
        public DateTime DateTime;
    }
}
