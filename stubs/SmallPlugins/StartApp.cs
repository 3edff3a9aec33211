// Stand-in for the StartApp SDK wrapper: no ad is loaded, and the back button is never taken by an ad.
namespace StartApp
{
    public static class StartAppWrapper
    {
        public static void loadAd() { }

        public static bool onBackPressed(string gameObjectName)
        {
            return false;
        }
    }
}
