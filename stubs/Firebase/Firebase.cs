// Stand-in for Firebase (Firebase, Firebase.Analytics): dependencies are always available; analytics events go nowhere.
using System.Threading.Tasks;

namespace Firebase
{
    public enum DependencyStatus
    {
        Available,
        UnavailableDisabled,
        UnavailableInvalid,
        UnavilableMissing,
        UnavailablePermission,
        UnavailableUpdaterequired,
        UnavailableUpdating,
        UnavailableOther
    }

    public sealed class FirebaseApp
    {
        private FirebaseApp() { }

        /// <summary>A task that has already finished with DependencyStatus.Available.</summary>
        public static Task<DependencyStatus> CheckAndFixDependenciesAsync()
        {
            return Task.FromResult(DependencyStatus.Available);
        }
    }
}

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        /// <summary>No analytics service here: the event is dropped.</summary>
        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
        }
    }
}
