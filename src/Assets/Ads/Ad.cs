/*
 * Base for ad kinds: reports the shared ads-off flag and requires a readiness check.
 */
namespace Assets.Ads
{
    using Assets.Main.src.app.components;

    public abstract class Ad
    {
        protected Ad()
        {

        }

        public bool AdsDisabled => AdsHelper._AdsDisabled;

        public abstract bool IsReady();
    }
}
