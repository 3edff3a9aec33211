/*
 * Keeps the game's persistent state in one static SaveData object, which is stored as JSON in
 * PlayerPrefs. Awake loads the save, upgrades older formats and copies each level's saved progress
 * into the Level components found under m_LevelsParent. It also restores the audio setting, arms
 * the rate-us timer and subscribes to level completion. After that, the static API reads and
 * updates the shared static fields: hint counting, level lookup and star statistics, progress
 * upserts, ad bundle storage, and the rate-us counter and session gain. Every static member except
 * GetSaveData reads m_SaveData or m_Levels, so it needs Awake to have run first.
 */
using System;
using System.Collections.Generic;
using Assets.Ads.Models.Enums;
using Assets.Main.src.app.components;
using Assets.External_Assets.Utils.time;
using Newtonsoft.Json;
using Nordedor.Framework.Utils.Helpers;
using Nordedor.Framework.Utils.TimeManazment;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Linq;

namespace Game.SpotIt
{

    public class SpotIt : MonoBehaviour
    {
        /// <summary>
        /// PlayerPrefs key that holds the whole SaveData serialized as JSON.
        /// </summary>
        private const string SAVE_KEY = "Save";
        private const string AUDIO_KEY = "Audio";
        private const int TARGET_FPS = 30;
        
        #region RateUs Const values
        private const string RATEUS_TIMER_ID = "rateUs";
        private const int RATEUS_TIMER_INIT = 5 * 60; // 5 minute
        private const int RATEUS_TIMER_GROWTH = 60; // 1 minute
        private const int RATEUS_TIMER_LONG = 12 * 60 * 60; // 12 hours
        private const int RATEUS_POPUP_COUNT = 2;
        /// <summary>
        /// Read only by ResetPopupTimer, where it multiplies RATEUS_TIMER_GROWTH while the rate-us
        /// counter is still 0.
        /// </summary>
        public static int RateUsDelayed;
        #endregion
        /// <summary>
        /// Upper bound of the clamp on m_SessionStars, and the value IsRateUsProgressed requires it
        /// to reach.
        /// </summary>
        private const int RATEUS_GAIN_COUNT = 3;

        /// <summary>
        /// Newtonsoft serializes this whole object on every Save. FinishedLevels is only read by
        /// MigrateOldData, which empties it.
        /// </summary>
        public class SaveData
        {
            [Serializable]
            public class LevelData
            {
                public string ID;
                public int progress;
            }

            public string Version;
            public string AdBundle;
            public int Rated;
            public Nordedor.Framework.Utils.TimeManazment.TimeManagerVO TimeVO;

            public List<LevelData> LevelsData = new List<LevelData>();
            /// <summary>
            /// A new save starts with HITS_PER_RV hints, which is 3.
            /// </summary>
            public int Hints = HITS_PER_RV;

            public List<string> FinishedLevels = new List<string>(16);
        }

        public static SpotIt Instance;

        public static int MAX_STARS_PER_LEVEL { get { return 3; } }
        public static int DIFFERENCES_PER_STAR_INITIAL { get { return 5; } }
        public static int DIFFERENCES_PER_STAR_DROPDOWN { get { return 1; } }
        public static float MAX_TAPS_PER_SECOND { get { return 2f; } }
        public static int HITS_PER_RV { get { return 3; } }

        [SerializeField] private Transform m_LevelsParent;

        [SerializeField] private GameObject m_internetCheckerDialog;

        private static Level[] m_Levels;
        private static Level m_CurrentLevel;
        private static SaveData m_SaveData;
        private static int m_SessionStars;

        public static bool IsAudioOn { get; private set; }

        /// <summary>
        /// Reads a separate copy straight from PlayerPrefs without migration and without touching
        /// m_SaveData. When no save exists, it returns a new default object.
        /// </summary>
        public static SaveData GetSaveData()
        {
            if (PlayerPrefs.HasKey(SAVE_KEY))
            {
                var saveData = PlayerPrefs.GetString(SAVE_KEY);
                return JsonConvert.DeserializeObject<SaveData>(saveData);
            }

            return new SaveData();
        }

        void Awake()
        {
            Instance = this;
            Application.targetFrameRate = TARGET_FPS;

            gameObject.AddComponent<CallBackManager>();

           
            // Passing true also collects inactive levels. The array order follows the hierarchy,
            // and that order is what GetLevel(int) and GetLevelIndex index into.
            m_Levels = m_LevelsParent.GetComponentsInChildren<Level>(true);


            if (PlayerPrefs.HasKey(SAVE_KEY))
            {
                var saveData = PlayerPrefs.GetString(SAVE_KEY);
                m_SaveData = JsonConvert.DeserializeObject<SaveData>(saveData);
                // Migration runs only for an existing save, and before Version is overwritten at
                // the end of Awake, because MigrateOldData tests the stored Version.
                MigrateOldData();
            }
            else
            {
                m_SaveData = new SaveData();
            }

            // This must come after the save is loaded, because InitTime reads and fills TimeVO and
            // Rated.
            InitTime();

            foreach (var level in m_Levels)
            {
                level.Initialize();
                // A level with no saved entry starts with 0 revealed. Stars is then derived from
                // that count, so Initialize has to run before these assignments.
                level.Revealed = (!m_SaveData.LevelsData.Exists(d => d.ID == level.ID) ? 0 : m_SaveData.LevelsData.Find(d => d.ID == level.ID).progress);
                level.Stars = level.RevealedToStars(-1);
            }

            if (PlayerPrefs.HasKey(AUDIO_KEY))
            {
                var audio = PlayerPrefs.GetInt(AUDIO_KEY);
                IsAudioOn = (audio > 0);
                AudioListener.volume = IsAudioOn ? 1 : 0;
            }
            else
            {
                // Without a stored setting, audio counts as on and AudioListener.volume keeps its
                // current value.
                IsAudioOn = true;
            }

            // Paired with the unsubscribe in OnDestroy so a destroyed instance is not called.
            Level.OnSucceed += OnLevelSucceed;
            // This version stamp stays in memory until the next Save writes it out.
            m_SaveData.Version = Application.version;
        }

        private void Start()
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            // LevelScreen.Instance must already exist when Start runs.
            LevelScreen.Instance.UpdateHintsLabel(m_SaveData.Hints);

            //HACK : drag threshold was too low
            var dragThreshold = EventSystem.current.pixelDragThreshold;
            // Example: a threshold of 10 at 320 dpi gives max(10, 20) * 2 = 40. If Screen.dpi
            // reports 0, the result is max(10, 0) * 2 = 20, so the doubled original threshold is
            // the minimum.
            EventSystem.current.pixelDragThreshold = Mathf.Max(dragThreshold, (int) (dragThreshold * Screen.dpi / 160f)) * 2;

            InternetChecker.Instance.CHANGE_STATUS.AddListener(OnInternetChange);
        }

        public static void CheckConnection()
        {
            InternetChecker.Instance.CheckConnection();
            Instance.m_internetCheckerDialog.SetActive(!InternetChecker.Instance.IsInternetAvailable);
        }
        
        /// <summary>
        /// A save without TimeVO, whether new or from an older format, gets a new one, and its
        /// rate-us counter is set back to 0. The timer is recreated whenever it does not exist or
        /// the counter is 0, so while nothing has been counted each launch restarts it.
        /// </summary>
        private void InitTime()
        {
            if (m_SaveData.TimeVO == null)
            {
                m_SaveData.TimeVO = new TimeManagerVO();
                m_SaveData.Rated = 0;
                
            }
            if (!TimeManager.Instance.IsExist(RATEUS_TIMER_ID) || HasRated() == 0)
            {
                ResetPopupTimer();
            }
        }

        private void OnInternetChange(bool isAvailable)
        {
            UnityEngine.Debug.Log("InternetConnection changed state to " + isAvailable);
        }

        private void OnDestroy()
        {
            Level.OnSucceed -= OnLevelSucceed;
        }

        /// <summary>
        /// Flushes values such as the audio flag, which ToogleAudio sets without saving.
        /// </summary>
        public void OnApplicationPause(bool pause)
        {
            PlayerPrefs.Save();
        }

        public void OnApplicationQuit()
        {
            PlayerPrefs.Save();
        }

        public static bool LevelSaveExists(string levelID)
        {
            return m_SaveData.LevelsData.Exists(l => l.ID == levelID);
        }

        /// <summary>
        /// Returns whether at least one hint was available before this call. With refill it sets
        /// the count back to HITS_PER_RV and shows the hints popup. Otherwise it subtracts one,
        /// never going below 0. Example: with 0 hints and no refill it returns false and the count
        /// stays 0. The save is written in both cases.
        /// </summary>
        public static bool UseFreeHint(bool refill = false)
        {
            bool hasHint = m_SaveData.Hints > 0;

            if (refill)
            {
                m_SaveData.Hints = HITS_PER_RV;
                LevelScreen.Instance.m_HintsPopupGo.SetActive(true);
            }
            else
            {
                m_SaveData.Hints = Mathf.Max(0, m_SaveData.Hints - 1);
            }

            LevelScreen.Instance.UpdateHintsLabel(m_SaveData.Hints);

            Save();

            return hasHint;
        }

        public static Level GetLevel(int idx)
        {
            // An index outside 0 to GetLevelCount() - 1 throws IndexOutOfRangeException.
            var level = m_Levels[idx];
            return level;
        }

        public static int GetLevelIndex(string ID)
        {
            // Returns -1 when no level has this ID.
            return Array.FindIndex(m_Levels, level => level.ID == ID);
        }

        public static int GetLevelCount()
        {
            return m_Levels.Length;
        }

        /// <summary>
        /// Counts levels with exactly this many stars, while GetFunnelCumulative counts this many
        /// or more. Example: star values 0, 1, 2 and 3 give 1 for GetFunnel(1) and 3 for
        /// GetFunnelCumulative(1).
        /// </summary>
        public static int GetFunnel(int stars = 1)
        {
            return m_Levels.Count(l => l.Stars == stars);
        }

        public static int GetFunnelCumulative(int stars = 1)
        {
            return m_Levels.Count(l => l.Stars >= stars);
        }

        public static int GetTotalReveals()
        {
            return m_Levels.Sum(l => l.Revealed);
        }

        public static int GetTotalStars()
        {
            // Recomputes stars from each level's revealed count instead of reading the stored
            // Stars field.
            return m_Levels.Sum(l => l.RevealedToStars(-1));
        }


        public static Level GetLevel(string ID)
        {
            // Returns null for an unknown ID.
            return m_Levels.FirstOrDefault(level => level.ID == ID);
        }

        public static void ToogleAudio()
        {
            IsAudioOn = !IsAudioOn;
            AudioListener.volume = IsAudioOn ? 1 : 0;
            PlayerPrefs.SetInt(AUDIO_KEY, IsAudioOn ? 1 : 0);
        }

        /// <summary>
        /// Despite the name, this returns the rate-us counter, not a flag.
        /// </summary>
        public static int HasRated()
        {
            return m_SaveData.Rated;
        }

        public static void SetRated(int newValue)
        {
            m_SaveData.Rated = newValue;
        }

        /// <summary>
        /// Optionally bumps the counter, then creates the timer only while the counter is below
        /// RATEUS_POPUP_COUNT (2). Example: counter 0 with RateUsDelayed 2 gives 300 + 60 * 2 =
        /// 420. Counter 1 gives 300 + 43200 = 43500. At counter 2 no timer is created.
        /// </summary>
        public static void ResetPopupTimer(bool increaseCounter = false)
        {
            SetRated(increaseCounter ? HasRated() + 1 : HasRated());
            if (HasRated() >= RATEUS_POPUP_COUNT)
                return;
            TimeManager.Instance.CreateTimer(RATEUS_TIMER_ID,
                RATEUS_TIMER_INIT + (HasRated() != 0
                    ? RATEUS_TIMER_LONG
                    : RATEUS_TIMER_GROWTH * RateUsDelayed));
        }

        public static bool IsRateUsExpired()
        {
            // Returns false when there is no TimeManager or the timer was never created, for
            // example after the counter reached 2.
            if (TimeManager.Instance != null && TimeManager.Instance.IsExist(RATEUS_TIMER_ID) &&
                TimeManager.Instance.IsExpired(RATEUS_TIMER_ID))
            {
                return true;
            }

            return false;
        }

        public static bool IsRateUsProgressed()
        {
            // Needs the clamped session gain to reach its cap of 3, with the counter still below
            // 2.
            return m_SessionStars >= RATEUS_GAIN_COUNT && HasRated() < RATEUS_POPUP_COUNT;
        }
        private void OnLevelSucceed(string ID, int starsGained)
        {
            // First throws InvalidOperationException if no level has this ID.
            var progress = m_Levels.First(l => l.ID == ID).Revealed;

            // Upsert: the level's entry is updated if present, otherwise one is added, so each ID
            // has at most one entry added here.
            if (m_SaveData.LevelsData.Exists(l => l.ID == ID))
            {
                m_SaveData.LevelsData.Find(l => l.ID == ID).progress = progress;
            }
            else
            {
                m_SaveData.LevelsData.Add(new SaveData.LevelData() { ID = ID, progress = progress });
            }

            Save();

            // Each completion adds exactly 1 to the session gain that the rate-us check reads.
            AddSessionProgress(1);

            // show interstitial ad when finished a level
            AdsHelper.Instance.Interstitial.Show(InterestPosition.Basic);
        }


        public static void Save()
        {
            // Serializes the whole SaveData and flushes PlayerPrefs to disk right away.
            var saveData = JsonConvert.SerializeObject(m_SaveData);
            PlayerPrefs.SetString(SAVE_KEY, saveData);
            PlayerPrefs.Save();
        }


       

        /// <summary>
        /// Does the same upsert and save as OnLevelSucceed, but without the session gain or the ad.
        /// </summary>
        public static void SaveLvl(string ID)
        {
            var progress = m_Levels.First(l => l.ID == ID).Revealed;

            if (m_SaveData.LevelsData.Exists(l => l.ID == ID))
            {
                m_SaveData.LevelsData.Find(l => l.ID == ID).progress = progress;
            }
            else
            {
                m_SaveData.LevelsData.Add(new SaveData.LevelData() { ID = ID, progress = progress });
            }

            Save();
        }

        public static string LoadAdBundleId()
        {
            return m_SaveData.AdBundle;
        }

        public static void SaveAdBundleId(string bundle)
        {
            m_SaveData.AdBundle = bundle;
            Save();
        }

        public static void AddSessionProgress(int progress)
        {
            // Keeps the gain within -3 to 3. Example: at 3, adding 1 leaves 3, and adding -5 gives
            // -2.
            m_SessionStars = Mathf.Clamp(m_SessionStars + progress, -RATEUS_GAIN_COUNT, RATEUS_GAIN_COUNT);
        }

        /// <summary>
        /// Converts older saves in two steps. First, each known ID in FinishedLevels adds an entry
        /// for its paired ID with progress DIFFERENCES_PER_STAR_INITIAL (5), and unknown or null
        /// IDs are skipped. Second, a save with no Version has its progress values raised. The
        /// result is saved at the end.
        /// </summary>
        private void MigrateOldData()
        {
            if (m_SaveData.FinishedLevels != null && m_SaveData.FinishedLevels.Count > 0)
            {
                // version has FinishedLevels 
                foreach (var levelID in m_SaveData.FinishedLevels)
                {
                    if (levelID != null)
                    {
                        switch (levelID)
                        {
                            case "1cfbe99b-240b-436d-8b3b-cb1d5e6c6752":
                                // The entry is added without checking whether LevelsData already
                                // holds this ID.
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "58c0086a-6689-4815-9d25-6a19b8500e4f",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "76c29150-51e6-4e2b-b0a0-4ae965daa13f":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "f951cbd1-f07b-48e1-a842-96a3345c579a",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "99922736-375a-4897-97d9-7a1c3a9109f4":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "0b3cd004-7a71-4c15-b833-7ea3dc0514e1",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "0fc612c9-3c1c-4372-b69f-0eae4b2ccebb":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "c4abcf9b-2f73-4b41-b9b8-9ece2bf14b30",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "4787d46f-d8ab-483e-838d-ee9774fb919d":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "3934b752-d2ae-439f-b051-bee6854fd0da",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "10f79522-1853-4b57-bf2d-8c1fe744360d":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "6f82847b-8158-46ae-b204-8305fd1cec2c",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "0d982b3c-c222-4b3f-9fd3-451b58b34af5":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "6b9d04bb-755b-4a1b-a15e-80c4736efeef",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "981ffe69-480f-4247-b525-1cfc5627d92b":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "5f437245-acbd-4bba-960c-a4aa4fae04fe",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "eed65917-7342-426f-87fe-ca8f9c222d15":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "5ece7287-72ef-4b67-bb48-5a7a2143c9d1",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "6a0b5373-bf7d-4ec9-9991-9ac4d7eebc0e":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "9cf8d0b6-bd9f-4b4a-82b4-1b398a933ea0",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "3b91f654-c3d2-468f-8f81-1408a484bbae":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "14920546-d847-43a2-83da-1b58a1a55e55",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                            case "be622fc5-c851-4dec-aac3-df6d84e2e15f":
                                m_SaveData.LevelsData.Add(new SaveData.LevelData()
                                {
                                    ID = "4eef6880-4304-4148-9cc8-f416514e8fcf",
                                    progress = DIFFERENCES_PER_STAR_INITIAL
                                });
                                break;
                        }
                    }
                }

                // Emptying the list keeps later loads from adding these entries again.
                m_SaveData.FinishedLevels.Clear();
            }

            if (string.IsNullOrEmpty(m_SaveData.Version))
            {
                foreach (var l in m_SaveData.LevelsData)
                {
                    // Example: 10 becomes 12, 8 becomes 9, and 7 is left unchanged.
                    if (l.progress >= 9)
                    {
                        l.progress = 12;
                    }
                    else if (l.progress >= 8)
                    {
                        l.progress = 9;
                    }
                }

                // Setting Version keeps this progress remap from running on a later load.
                m_SaveData.Version = Application.version;
            }

            Save();
        }
    }
}
