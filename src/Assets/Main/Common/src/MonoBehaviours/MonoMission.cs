/*
 * Builds and refreshes the level tiles of one mission on a levels panel, while subclasses supply
 * the level definitions, the saved mission data, the lock state and the click handler. Awake
 * creates the tile list and Start fills it by instantiating one prefab per definition. Both that
 * fill and ReloadLevelStats pass each tile through SettingUpLevel, which finds the tile's Level by
 * id in the mission data and applies its number, click handler and stars. Tiles are created once
 * and reused by id on later fills.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.Common.src.GameModels;
using Assets.Main.TicTacToeGlow.src.app.model;
using UnityEngine;
using UnityEngine.UI;
using Debug = UnityEngine.Debug;

namespace Assets.Main.Common.src.MonoBehaviours
{
    public abstract class MonoMission<T> : MonoBehaviour where T : LevelDefBaseVo
    {


        public int _MisionId;
        public GameObject _LevelPrefab;
        public RectTransform[] _LevelPositions;
        public Transform _LevelsPanel;
        public Sprite starOn;
        public Sprite starOff;

        /// <summary>
        /// Tiles created so far, each matched to saved data by its _Id; a tile is added here only
        /// once.
        /// </summary>
        protected List<MonoLevel<T>> _Levels; // Level Data!

        protected MonoMission()
        {
        }

        // Protected Methods
        protected void Awake()
        {
            _Levels = new List<MonoLevel<T>>();
        }

        protected void Start()
        {
            FillLevels();
        }


        protected void FillLevels()
        {
            // A locked mission gets no tiles at all, so _Levels stays empty.
            if (IsLocked())
            {
                return;
            }


            List<T> levelDefinitions = GetLevelDefinitions();
            for (int i = 0; i < levelDefinitions.Count; i++)
            {
                // Ids are one-based: the definition at index 0 becomes level 1 and its tile is
                // placed at _LevelPositions[0], so there must be at least as many positions as
                // definitions.
                var id = i + 1;
                var levelDefinition = levelDefinitions[i];
                // Reuses a tile already made for this id, so a second fill does not duplicate
                // tiles and only refreshes them.
                var existingLevel = _Levels.FirstOrDefault(x => x._Id == id);

                if (existingLevel == null)
                {
                    var levelInstance = Instantiate(_LevelPrefab, _LevelPositions[i].position, Quaternion.identity, _LevelsPanel);
                    existingLevel = levelInstance.GetComponent<MonoLevel<T>>();
                    existingLevel._Id = id; // Level ID
                    existingLevel.name = "Level-" + id;
                    existingLevel.transform.localScale = _LevelPositions[i].localScale;
                    existingLevel._LevelDefinition = levelDefinition;
                    _Levels.Add(existingLevel);
                }
                SettingUpLevel(existingLevel);
            }
            
        }

        public void ReloadLevelStats()
        {
            // An empty list means no fill has produced tiles yet, for example because the mission
            // was locked at Start, so the fill is tried again here.
            if (!_Levels.Any())
            {
                FillLevels();
            }

            foreach (var existingLevel in _Levels)
            {
                var levelData = GetLevelData(existingLevel);

                if (levelData == null)
                {
                    Debug.Log("Null LevelData");
                    continue;
                }

                SettingUpLevel(existingLevel);
            }
        }


        /// <summary>
        /// Returns null when the tile is null, when the mission has no data, or when no saved Level
        /// has the tile's id.
        /// </summary>
        private Level GetLevelData(MonoLevel<T> tableLevel)
        {
            if (tableLevel == null)
            {
                return null;
            }


            var missionData = GetMissionData();
            if (missionData == null)
            {
                Debug.Log("Null MissionData");
                return null;
            }

            return missionData._Levels.FirstOrDefault(x => x.ID == tableLevel._Id);
        }

        private void SettingUpLevel(MonoLevel<T> tableLevel)
        {
            var levelData = GetLevelData(tableLevel);

            if (levelData == null)
            {
                Debug.Log("Null LevelData");
                return;
            }

            tableLevel._Level = levelData;

            // Clears earlier listeners first, because a tile is set up again on every reload and
            // would otherwise call LevelClick once per setup.
            tableLevel._SaveMouseDown.CLICK.RemoveAllListeners();
            tableLevel._SaveMouseDown.CLICK.AddListener(() => { LevelClick(tableLevel); });


            // The shown number counts across missions: with 10 levels before this mission, the
            // tile with id 3 reads 13.
            tableLevel._LevelTitle.text = (GetLevelsCountBeforeMission() + tableLevel._Id).ToString();

            // Locked tiles keep whatever star sprites they already had, since the stars below are
            // set only for unlocked levels.
            if (levelData._IsLocked)
            {
                return;
            }

            tableLevel._Level._Stars = levelData._Stars;

            var starsPanel = tableLevel.transform.Find("Stars");

            if (starsPanel != null)
            {
                if (levelData._Stars == 1)
                {
                    starsPanel.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    starsPanel.Find("SecondStar").GetComponent<Image>().sprite = starOff;
                    starsPanel.Find("ThirdStar").GetComponent<Image>().sprite = starOff;
                }
                else if (levelData._Stars == 2)
                {
                    starsPanel.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    starsPanel.Find("SecondStar").GetComponent<Image>().sprite = starOn;
                    starsPanel.Find("ThirdStar").GetComponent<Image>().sprite = starOff;
                }
                else if (levelData._Stars == 3)
                {
                    starsPanel.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    starsPanel.Find("SecondStar").GetComponent<Image>().sprite = starOn;
                    starsPanel.Find("ThirdStar").GetComponent<Image>().sprite = starOn;
                }
                else
                {
                    starsPanel.Find("FirstStar").GetComponent<Image>().sprite = starOff;
                    starsPanel.Find("SecondStar").GetComponent<Image>().sprite = starOff;
                    starsPanel.Find("ThirdStar").GetComponent<Image>().sprite = starOff;
                }
            }
        }

        // the levels of the game's missions before this one, for the level numbers
        protected virtual int GetLevelsCountBeforeMission()
        {
            return GameModel.Instance.GetLevelsCountBeforeMission(_MisionId);
        }

        // Abstract Methods

        public abstract void LevelClick(MonoLevel<T> tableLevel);
        public abstract int GetLevelsInMission();
        public abstract Mission GetMissionData();
        public abstract bool IsLocked();
        /// <summary>
        /// Order matters: the list index decides each tile's id and its position.
        /// </summary>
        public abstract List<T> GetLevelDefinitions();
    }
}
