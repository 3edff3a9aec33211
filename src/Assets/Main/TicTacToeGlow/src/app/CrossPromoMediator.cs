/*
 * Decides when to show the cross-promotion popup for another game and tracks whether that game got
 * installed. Server config supplies the show probabilities, caps and package override. GameModel
 * keeps the persisted install state and total impression count, and a field counts impressions for
 * the current session. Each Try method first refreshes install tracking, then rolls a probability
 * and checks IsEnabled before showing the popup. The instance is created lazily on first access.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Helpers;
using UnityEngine;
using Assets.NordeDor.Unity.Framework.Screen.engine;

namespace Assets.Main.TicTacToeGlow.src.app
{
    public class CrossPromoMediator
    {
        /// <summary>
        /// Key passed to Randomizer.SanceInTime to share one gate between the session-start and
        /// session-end paths.
        /// </summary>
        public const string CROSS_PROMO_SAVE_ZONE = "CrossPromoSaveZone";  
        
        /// <summary>
        /// Counts impressions in the current session only. It is not persisted and is compared with
        /// MaxImpressionOnSession.
        /// </summary>
        private int m_ImpresionOnSession;
        private static CrossPromoMediator m_Instance;

        /// <summary>
        /// Starts from a built-in package name and store link, and replaces both when the server
        /// config gives a non-empty override. Install tracking is refreshed right away.
        /// </summary>
        public CrossPromoMediator()
        {
            SettingsConstats.CrossPromoPackage = "air.pop.bubble.puzzle.game";
            SettingsConstats.CrossPromoUrl =  "https://play.google.com/store/apps/details?id=" + SettingsConstats.CrossPromoPackage;
            if (ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.OverrideCrossPromoPackageName != string.Empty)
            {
                SettingsConstats.CrossPromoPackage =  ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.OverrideCrossPromoPackageName;
                SettingsConstats.CrossPromoUrl = "https://play.google.com/store/apps/details?id=" + SettingsConstats.CrossPromoPackage; 
            }                 
            RefreshAnalytics();
        }

        /// <summary>
        /// When the native check reports true, the result is true. When it reports false or returns
        /// no value, the result comes from the persisted InstallState. A state of 1 is lowered to 0
        /// (in memory only), and state 0 is treated as installed. So a game seen as installed once
        /// keeps the promo hidden after it is removed.
        /// </summary>
        private bool IsInstalled()
        {
            bool? isInstalled = AndroidNativeFunctions.isInstalledApp(SettingsConstats.CrossPromoPackage);
            if (!isInstalled.HasValue || (!isInstalled.GetValueOrDefault() && isInstalled != null))
            {
                if (GameModel.Instance._CrossPromoState.InstallState == 1)
                {
                    GameModel.Instance._CrossPromoState.InstallState = 0;
                }
                return GameModel.Instance._CrossPromoState.InstallState == 0;
            }
            return true;
        }

        /// <summary>
        /// Uses IsEnabled(true), so the per-session cap is ignored here. The session counter goes
        /// up only when internet is available, but the popup is shown either way.
        /// </summary>
        public bool TryToShowOnSessionStart()
        {
            RefreshAnalytics();
            if (Random.value < ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.EnabledSessionStart && IsEnabled(true))
            {
                if (Randomizer.SanceInTime(CROSS_PROMO_SAVE_ZONE,10, 1,false))                               {
                    if (InternetChecker.Instance.IsInternetAvailable)                    
                        {m_ImpresionOnSession++;}
                    ShowCrossPromoPopUp();
                    return true;
                }
                else { Log.Debug("Ochranna zona na CrossPromo 10 sekund");
                    return false;}
            }
            return false;
        }

        public bool TryToShowOnSessionEnd()
        {
            RefreshAnalytics();
            if (Random.value < ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.EnabledSessionEnd && IsEnabled(true))
            {
                if (Randomizer.SanceInTime(CROSS_PROMO_SAVE_ZONE,10, 1,false))
                {
                    if (InternetChecker.Instance.IsInternetAvailable)
                    { m_ImpresionOnSession++; }
                    ShowCrossPromoPopUp();
                    return true;
                }
                else
                {
                    Log.Debug("Ochranna zona na CrossPromo 10 sekund");
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// forceShow skips the random roll as long as EnabledInGame is above zero. This path
        /// applies the per-session cap, and it is the only one that raises and saves
        /// ImpressionTotal.
        /// </summary>
        public bool TryToShowInGame(bool forceShow)
        {
            RefreshAnalytics();
            if (Random.value < ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.EnabledInGame || (forceShow && ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.EnabledInGame > 0)   )
            {
                if (IsEnabled(false))
                {
                    if (InternetChecker.Instance.IsInternetAvailable) { m_ImpresionOnSession++; GameModel.Instance._CrossPromoState.ImpressionTotal++; GameModel.Instance.SaveCrossPromo();}
                    ShowCrossPromoPopUp();
                    return true;
                }                
            }
            return false;
        }

        /// <summary>
        /// Only a state of -1 can move to 1, so the "Installed" analytics event is sent at most
        /// once per saved state.
        /// </summary>
        private void RefreshAnalytics()
        {
            if (GameModel.Instance._CrossPromoState.InstallState == -1 && IsInstalled())
            {
                Log.Debug("Instaleed ===================================");
                GameModel.Instance._CrossPromoState.InstallState = 1;
                GameModel.Instance.SaveCrossPromo();
                AnalyticsHelper.LogEvent("CrossPromo", "Installed", string.Empty);
            }
        }

        /// <summary>
        /// The random type chosen from the server's list is passed to the popup screen, which can
        /// later report it through MoreGameClick.
        /// </summary>
        private void ShowCrossPromoPopUp()
        {
            int type = Randomizer.RandomFromArray(ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.Types);
            ScreenHolder.Instance.ShowScreen(ScreenIds.CrossPromoGamePopup, type);
        }

        public void MoreGameClick(int type = -1)
        {
            Application.OpenURL(SettingsConstats.CrossPromoUrl);
            AnalyticsHelper.LogEvent("CrossPromo", "Click", "type: " + type);
        }

        /// <summary>
        /// Every condition must hold: promo enabled, total impressions below the total cap, session
        /// impressions below the session cap (unless ignored), current session number at least
        /// ShowFromSession, and the promoted game not detected as installed.
        /// </summary>
        public bool IsEnabled(bool ignoreImpresionOnSession)
        {
            return ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.Enabled && 
                ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.MaxImpressionTotal > GameModel.Instance._CrossPromoState.ImpressionTotal && 
                (ignoreImpresionOnSession  || ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.MaxImpressionOnSession > m_ImpresionOnSession) && 
                ServerModel.Instance.CurrentServerConfig.CrossPromoConfig.ShowFromSession <= GameModel.Instance._GameState.SessionCounter &&
                !IsInstalled();
        }

        public static CrossPromoMediator Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new CrossPromoMediator();
                }
                return m_Instance;
            }
        }


    }
}
