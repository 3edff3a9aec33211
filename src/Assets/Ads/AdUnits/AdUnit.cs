/*
 * Base of every single ad unit: keeps the SpecificAdUnit the unit was made for, the flag that
 * SetupUnit sets, and the show-request event that each unit raises before it tries to show.
 */
using System;
using Assets.Ads.Models;

namespace Assets.Ads.AdUnits
{
    public abstract class AdUnit
    {
        /// <summary>
        /// The configured unit (network, type, name, id); sent with every unit event.
        /// </summary>
        protected readonly SpecificAdUnit AdUnitId;

        /// <summary>
        /// Set by the unit's SetupUnit; Load, IsReady and Show need it.
        /// </summary>
        protected bool _initialised;

        public event EventHandler<AdUnitEventArguments> OnShowRequest = delegate { };

        protected AdUnit(SpecificAdUnit adUnitId)
        {
            AdUnitId = adUnitId;
        }

        public SpecificAdUnit GetUnitSetup()
        {
            return AdUnitId;
        }

        protected void CheckInitialised()
        {
            if (!_initialised)
            {
                throw new InvalidOperationException(string.Format("Ad unit used before SetupUnit : {0}", AdUnitId));
            }
        }

        protected void ShowRequest()
        {
            OnShowRequest(this, new AdUnitEventArguments { _AdUnit = AdUnitId });
        }
    }
}
