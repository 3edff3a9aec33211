/*
 * Internal Play Games plugin hooks that build the platform configuration and token client, fetch
 * player stats through a native client pointer with a status callback, and set popup gravity.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames {
    internal interface IClientImpl {
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }
}
