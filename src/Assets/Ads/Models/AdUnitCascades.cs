/*
 * Holds a list of cascade settings; this list is not initialized and stays null until assigned.
 */
using System;
using System.Collections.Generic;

namespace Assets.Ads.Models
{
    [Serializable]
    public class AdUnitCascades
    {
        public List<AdsCascadeSettings> AdCascades;
    }
}
