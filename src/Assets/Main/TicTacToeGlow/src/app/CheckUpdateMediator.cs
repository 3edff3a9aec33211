/*
 * Decides when to show the update-version popup and detects whether the player later installed a
 * newer build. TryToShowUpdateUpdateVersionWindow marks the shared CheckUpdateVO as waiting,
 * stores the current version and starts a cooldown timer. TryToShoRewardFromUpdate later compares
 * the running version with the stored one to confirm the install. Init must run exactly once
 * before Instance is read. Both paths save the VO through GameModel after changing it.
 */
using Assets.Main.TicTacToeGlow.src.app.model;
using Nordedor.Framework.UnityComponents.Goals;
using Nordedor.Framework.Utils.TimeManazment;
using Assets.NordeDor.Unity.Framework.Screen.engine;


namespace Assets.Main.TicTacToeGlow.src.app
{
    public class CheckUpdateMediator
    {
        /// <summary>
        /// 3600 * 3 gives 10800, the cooldown value passed to the timer.
        /// </summary>
        public const float CHECK_UPDATE_TIME = 3600 * 3;
        public const string CHECK_UPDATE_ID = "CheckUpdateId";

        private CheckUpdateVO m_CheckUpdateVO;
        private static CheckUpdateMediator m_Instance;

        /// <summary>
        /// The VO is kept by reference, so changes made here are seen by whatever else holds it,
        /// and are saved through GameModel.SaveCheckUpdate.
        /// </summary>
        public CheckUpdateMediator(CheckUpdateVO checkUpdateVO)
        {
            m_CheckUpdateVO = checkUpdateVO;
        }

        /// <summary>
        /// The popup appears only when the required version is newer than this build and no
        /// cooldown timer with CHECK_UPDATE_ID is running. After it is shown, the timer blocks
        /// repeats until it ends.
        /// </summary>
        public bool TryToShowUpdateUpdateVersionWindow(int appVersionRequired)
        {
            if (appVersionRequired > SettingsConstats.APP_VERSION && !TimeManager.Instance.IsRunning(CHECK_UPDATE_ID))
            {
                ScreenHolder.Instance.ShowScreen(ScreenIds.UpdateVersionPopup);
                AnalyticsHelper.LogEvent("UpdateVersion", "Impresion", string.Empty);
                m_CheckUpdateVO._RewardedUpdate = true;
                m_CheckUpdateVO._OldVersion = SettingsConstats.APP_VERSION;
                TimeManager.Instance.CreateTimer(CHECK_UPDATE_ID, CHECK_UPDATE_TIME);
                GameModel.Instance.SaveCheckUpdate();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Succeeds once after an update: the stored _OldVersion must be lower than the running
        /// version while _RewardedUpdate is set. Clearing the flag and saving stops a second
        /// report.
        /// </summary>
        public bool TryToShoRewardFromUpdate()
        {
            if (m_CheckUpdateVO._RewardedUpdate && SettingsConstats.APP_VERSION > m_CheckUpdateVO._OldVersion)
            {
                AnalyticsHelper.LogEvent("UpdateVersion", "Installed", string.Empty);
                TimeManager.Instance.RemoveTimer(CHECK_UPDATE_ID);
                m_CheckUpdateVO._RewardedUpdate = false;
                GameModel.Instance.SaveCheckUpdate();
                return true;
            }
            return false;
        }


        /// <summary>
        /// Throws on a second call, so exactly one instance is built from the VO passed first.
        /// </summary>
        public static void Init(CheckUpdateVO updateVO)
        {
            if (m_Instance == null)
            {
                m_Instance = new CheckUpdateMediator(updateVO);
            }
            else { throw new System.NotImplementedException("Instancia uz bola z inicializovana"); }
        }

        /// <summary>
        /// Throws until Init has run.
        /// </summary>
        public static CheckUpdateMediator Instance
        {
            get
            {
                if (m_Instance == null)
                { throw new System.NotImplementedException("aplikacia nieje z inicializovana"); }
                return m_Instance;
            }
        }
    }
}
