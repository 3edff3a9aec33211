// Stand-in for UnityEngine (Unity engine): Social and the SocialPlatforms user interfaces. Nobody is ever signed in.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        private sealed class LocalUser : ILocalUser
        {
            public string userName => "";
            public string id => "";
            public bool authenticated => false;

            /// <summary>
            /// Fails at once, within the call, where in Unity the platform's answer decides the
            /// result.
            /// </summary>
            public void Authenticate(Action<bool> callback)
            {
                Console.Out.WriteLine("[Social] sign-in requested: nobody is signed in");
                callback?.Invoke(false);
            }
        }

        private static readonly ILocalUser s_LocalUser = new LocalUser();

        public static ILocalUser localUser => s_LocalUser;
    }
}
