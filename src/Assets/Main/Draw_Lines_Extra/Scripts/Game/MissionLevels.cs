/*
 * Builds one mission's level map. When another component sets _Load, Update calls FillLevels once.
 * FillLevels walks _LevelPositions in order, creates or reuses a TableLevel button for each slot
 * and styles it from the mission's saved level data. It then rebuilds the path that the line
 * renderer draws through all slots. Buttons are cached in _Levels by their 1-based ID, so later
 * loads reuse them instead of instantiating new ones, and _Loaded becomes true once a fill has
 * run.
 */
using Assets.Main.Draw_Lines_Extra.Scripts.Utility;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.UnityComponents.Utils;
using Nordedor.Framework.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.Draw_Lines_Extra.Scripts.Game
{
    public class MissionLevels : MonoBehaviour
    {
        /// <summary>
        /// Number of levels per mission, used to turn a level's ID within its mission into a
        /// running number across all missions.
        /// </summary>
        public const int _MissonLevelsCount = 65;

        public Mission _Mission;
        public GameObject _LevelPrefab;
        public RectTransform _Start;
        public RectTransform[] _LevelPositions;
        public List<TableLevel> _Levels;
        public Line2D.Line2DRenderer _LineRendered;

        public bool _Load;
        public bool _Loaded;
        /// <summary>
        /// Decides how DrawLine treats the start marker: zero keeps it shown and in the path, while
        /// any other value hides it and drops it from the path.
        /// </summary>
        public int _Index;

        public Sprite starOn;
        public Sprite starOff;

        private void Awake()
        {
            _Levels = new List<TableLevel>();
        }

        private void Start()
        {
        }

        private void Update()
        {
            // _Load acts as a one-shot request, and clearing it after the fill keeps the map from
            // being rebuilt every frame.
            if (_Load)
            {
                FillLevels();
                _Load = false;
            }
        }

        private void FillLevels()
        {
            LevelsManager levelsManager = _Mission.levelsManagerComponent;
            // The path restarts from the start marker's position on every fill, so points never
            // pile up across loads.
            _LineRendered.points.Clear();
            _LineRendered.points.Add(new Line2D.Line2DPoint(_Start.localPosition, 1, Color.white));
            // Slot i gets level ID i + 1, so IDs run from 1 to the number of positions.
            for (var i = 0; i < _LevelPositions.Length; i++)
            {
                var id = i + 1;
                var level = GetLevel(id);
                SettingUpLevel(level);
            }
            DrawLine();
            // This branch only logs; the number of buttons made follows _LevelPositions, not the
            // count in levelsManager.
            if (levelsManager.levels.Count == 0)
                Log.Debug("There are no Levels in this Mission");
            else Log.Debug("New levels have been created");
            _Loaded = true;
        }

        /// <summary>
        /// Appends path points after FillLevels has seeded the start point. With _Index 0 the start
        /// position ends up in the list twice; otherwise the seeded start point is removed, so the
        /// path begins at the first level.
        /// </summary>
        private void DrawLine()
        {
            if (_Index == 0)
            {
                _Start.gameObject.Activate();
                _LineRendered.points.Add(new Line2D.Line2DPoint(_Start.localPosition, 1, Color.white));
            }
            else
            {
                _Start.gameObject.Deactivate();
                _LineRendered.points.RemoveAt(0);
            }
            _LineRendered.points.AddRange(_LevelPositions.Select(x => { return new Line2D.Line2DPoint(x.localPosition, 1, Color.white); }));
            var last = _LineRendered.points.Last();
            // Adds a tail point 90 units right of the last level, with the same width and colour,
            // so the line runs past the final button; for example, a last point at (400, 120, 0)
            // gives (490, 120, 0).
            _LineRendered.points.Add(new Line2D.Line2DPoint(last.pos + new Vector3(90, 0, 0), last.width, last.color));
        }

        /// <summary>
        /// Returns the cached button with this ID, or instantiates one under this object at slot id
        /// - 1. The id must lie between 1 and _LevelPositions.Length, or the array index throws.
        /// </summary>
        private TableLevel GetLevel(int id)
        {
            TableLevel level = _Levels.FirstOrDefault(x => { return x.ID == id; });
            if (level == null)
            {
                GameObject button = Instantiate(_LevelPrefab, transform);
                button.transform.localPosition = _LevelPositions[id - 1].localPosition;
                level = button.GetComponent<TableLevel>();
                level.ID = id;
                level.name = "Level-" + id;
                level.transform.localScale = Vector3.one;
                _Levels.Add(level);
            }
            return level;
        }

        /// <summary>
        /// Styles one button from saved data for this mission and level, and returns early, leaving
        /// the button as it was, when either the mission or the level data can't be found.
        /// </summary>
        private void SettingUpLevel(TableLevel tableLevel)
        {
            if (tableLevel == null)
                return;
            var missionData = DataManager.FindMissionDataById(_Mission.ID, DataManager.instance.filterdMissionsData);
            if (missionData == null)
            {
                Log.Debug("Null MissionData");
                return;
            }
            var levelData = missionData.FindLevelDataById(tableLevel.ID);
            var nextLevelData = missionData.FindLevelDataById(tableLevel.ID + 1);

            levelData = missionData.FindLevelDataById(tableLevel.ID);
            if (levelData == null)
            {
                Log.Debug("Null LevelData");
                return;
            }

            if (nextLevelData != null && nextLevelData.isLocked && !levelData.isLocked)
            {
                var layout = transform.parent.transform.parent.GetComponent<GridLayoutGroup>();
                Log.Debug("level " + nextLevelData);
            }

            tableLevel.isLocked = levelData.isLocked;
            // On click, the handler publishes this mission and a snapshot of the button list
            // through static fields, then hands the button to UIEvents.
            tableLevel.GetComponent<Button>().onClick.RemoveAllListeners();
            tableLevel.GetComponent<Button>().onClick.AddListener(() =>
            {
                Mission.selectedMission = _Mission;
                LevelsTable.levels = _Levels.ToList();
                FindObjectOfType<UIEvents>().LevelButtonEvent(tableLevel);
            });
            // Locked levels show only the lock; the stars, title and highlight border are hidden.
            if (levelData.isLocked)
            {
                tableLevel.transform.Find("Stars").gameObject.SetActive(false);
                tableLevel.transform.Find("Lock").gameObject.SetActive(true);
                tableLevel.transform.Find("LevelTitle").gameObject.SetActive(false);
                tableLevel.transform.Find("BackgroundSelect").gameObject.SetActive(false);
            }
            else
            {
                tableLevel.transform.Find("Stars").gameObject.SetActive(true);
                tableLevel.transform.Find("Lock").gameObject.SetActive(false);
                tableLevel.transform.Find("LevelTitle").gameObject.SetActive(true);
                var backGroundBorder = tableLevel.transform.Find("BackgroundSelect").gameObject;
                // The highlight marks the latest unlocked level, meaning this one is open and the
                // next is locked or doesn't exist; for example, with levels 1 to 4 open and 5
                // locked, level 4 is highlighted.
                backGroundBorder.SetActive(nextLevelData == null || nextLevelData.isLocked);
                if (backGroundBorder.activeSelf)
                {
                    // An animator already on the border is reused; if there is none, one is added
                    // below with a brightness animation preset.
                    var dynamic = backGroundBorder.GetComponent<DynamicMaterialAnimator>();

                    if (tableLevel.transform.Find("LevelTitle").gameObject.GetComponent<Outline>() == null)
                        tableLevel.transform.Find("LevelTitle").gameObject.AddComponent<Outline>();

                    if (backGroundBorder.GetComponent<DynamicMaterialAnimator>() == null)
                    {
                        dynamic = backGroundBorder.AddComponent<DynamicMaterialAnimator>();
                        dynamic._BrightnessM = true;
                        dynamic._AutoAnimationBrightness = true;
                        dynamic._BrightnessOverride = new Vector2(-0.2f, 0.3f);
                        dynamic._DefautltType = DynamicMaterialSetter.DMS_Type.Animator;
                    }
                    // The animator is enabled on every pass because the else branch disables it
                    // whenever the button is shown without the highlight.
                    dynamic.enabled = true;
                }
                else
                {
                    var dyn = backGroundBorder.GetComponent<DynamicMaterialAnimator>();
                    if (dyn != null)
                        dyn.enabled = false;
                }

                var textTitle = tableLevel.transform.Find("LevelTitle").GetComponent<Text>();
                // The title counts across missions: mission 2, level 3 gives (2 - 1) * 65 + 3 =
                // 68.
                int title = ((_Mission.ID - 1) * _MissonLevelsCount + tableLevel.ID);
                textTitle.text = (title).ToString();
                tableLevel.starsNumber = levelData.starsNumber;

                var stars = tableLevel.transform.Find("Stars");
                // Each star count sets the first N of the three images to starOn and the rest to
                // starOff; any other value turns all three off.
                if (levelData.starsNumber == TableLevel.StarsNumber.ONE)
                {
                    stars.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    stars.Find("SecondStar").GetComponent<Image>().sprite = starOff;
                    stars.Find("ThirdStar").GetComponent<Image>().sprite = starOff;
                }
                else if (levelData.starsNumber == TableLevel.StarsNumber.TWO)
                {
                    stars.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    stars.Find("SecondStar").GetComponent<Image>().sprite = starOn;
                    stars.Find("ThirdStar").GetComponent<Image>().sprite = starOff;
                }
                else if (levelData.starsNumber == TableLevel.StarsNumber.THREE)
                {
                    stars.Find("FirstStar").GetComponent<Image>().sprite = starOn;
                    stars.Find("SecondStar").GetComponent<Image>().sprite = starOn;
                    stars.Find("ThirdStar").GetComponent<Image>().sprite = starOn;
                }
                else
                {
                    stars.Find("FirstStar").GetComponent<Image>().sprite = starOff;
                    stars.Find("SecondStar").GetComponent<Image>().sprite = starOff;
                    stars.Find("ThirdStar").GetComponent<Image>().sprite = starOff;
                }
            }
        }
    }
}
