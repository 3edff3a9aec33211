/*
 * Unity ads contract keyed by id: a readiness check, and show with options.
 */
using Assets.Ads.Models;

namespace Assets.Ads.AdEngines
{
    public interface IUnityAdEngine
    {
        void Show(string id, UnityAdShowOptions options);
        bool IsReady(string id);
    }
}
