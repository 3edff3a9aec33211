/*
 * Holds shared helpers for the line-drawing game: localisation key constants, editor-side mission
 * settings, progress bar calls that do nothing, a random level builder and a startup spawner for
 * manager objects. RandomLevelGenerator is the main flow. It clears a level's pairs and lays down
 * random connected pairs through GridUtil and LevelsManagerUtil. It then grows existing pairs into
 * every empty cell until the whole board is covered, and starts over when that fails.
 * SingletonManager runs in Awake and creates each listed manager prefab only when no object of
 * that name exists yet.
 */
using Assets.Main.Draw_Lines_Extra.Scripts.Game;
using UnityEngine;

#region " Constants declaration "

namespace Assets.Main.Draw_Lines_Extra.Scripts.Utility {
    internal class LocalizeParametersConstants {
        #region " Constants "

        public const string LEVEL = "LEVEL";

        #endregion " Constants "

        public class SuperLines {
            #region " Constants "

            public const string SCORE = "SCORE";
            #endregion " Constants "
        }
    }
}

#endregion " Constants declaration "

#region " Mission Creator "

namespace Assets.Main.Draw_Lines_Extra.Scripts.Utility {
    [ExecuteInEditMode]
    [DisallowMultipleComponent]
    public partial class MissionCreator : MonoBehaviour {
        #region " Constructor, Inspector Modified variables "

        /// <summary>
        /// Divides the 0–255 channel values by 255 so the shadow colour lands in Unity's 0–1 range;
        /// for example 68 becomes about 0.27 and alpha becomes 1.
        /// </summary>
        public MissionCreator() {
            textShadow = new Color(68f, 40f, 40f, 255f) / 255f;
        }

        public Sprite defaultMissionBackground;
        public Sprite defaultStarImage;
        public Sprite defaultLockSprite;

        #endregion " Constructor, Inspector Modified variables "

        #region " Static Memebers "

        private static GameObject groupsParent;

        public Font defaultFont;
        public static string missionTitlePrefix = "Mission ";

        #endregion " Static Memebers "
    }
}

#endregion " Mission Creator "

////  ---------------------------------  MissionsCreator  --------------------------------  ////

#region " ProgressUtil Memebers "

namespace Assets.Main.Draw_Lines_Extra.Scripts.Utility {
    public class ProgressUtil {
        #region " ProgressUtil Memebers "

        /// <summary>
        /// Always returns false, so a caller checking for cancellation carries on; the two progress
        /// members below do nothing.
        /// </summary>
        public static bool DisplayCancableProgressBar(float progress, string title, string info) {
            return false;
        }

        public static void DisplayProgressBar(float progress, string title, string info) { }
        public static void HideProgressBar() { }
        #endregion " ProgressUtil Memebers "
    }
}

#endregion " ProgressUtil Memebers "

////  ---------------------------------  ProgressUtil  --------------------------------  ////

#region " Random Level Generator "

namespace Assets.Main.Draw_Lines_Extra.Scripts.Utility {
    public class RandomLevelGenerator
    {
        #region " Public Methods "

        /// <summary>
        /// Works in two phases and relies on RemoveLevelPairs clearing the board first, so a
        /// recursive retry also begins with no pairs.
        /// </summary>
        public static void Generate(Level level, LevelsManager attrib)
        {
            int gridSize = (int)(level._GridSize.x * level._GridSize.y);
            // Integer Random.Range excludes its upper bound. For a 5x5 board (25 cells) the lower
            // bound is 25/3 = 8 and the upper is floor(13.5) = 13, giving 8 to 12 pairs.
            int numberOfPairsOnLvl = Random.Range(Mathf.FloorToInt(gridSize / 3), Mathf.FloorToInt((gridSize / 2f) + 1));
            LevelsManagerUtil.RemoveLevelPairs(level, attrib);
            Level.ElementsPair newPair = null;
            GridUtil.RandomPath randomPath;
            for (int p = 0; p < numberOfPairsOnLvl; ++p)
            {
                randomPath = GridUtil.GetRandomPath(level, attrib, gridSize);
                // An empty path means no further pair fits, so pair creation stops early with
                // fewer pairs than were drawn.
                if (randomPath.path.Count == 0)
                {
                    break;
		        }

                newPair = LevelsManagerUtil.CreateNewPair(attrib, level, true);
                newPair.firstElement.index = randomPath.firstIndex;
                newPair.secondElement.index = randomPath.secondIndex;
                newPair.helpPath = randomPath.path;
	        }
            bool levelCreated = false;
            bool problemInCreation = false;
            // Each pass tries to extend a nearby pair's element into every empty cell; after
            // gridSize passes without covering the board, the attempt is abandoned.
            int attempt = 0;
            while (!levelCreated)
            {
                attempt++;
                if (attempt > gridSize)
                {
                    problemInCreation = true;
                    break;
                }
                for (int i = 0; i < gridSize; ++i)
                {
                    if (!GridUtil.GridCellUsed(level.elementsPairs, i))
                    {
                        GridUtil.ClosePair closePair = GridUtil.GetClosePairElement(i, attrib, level.elementsPairs);
                        // Path search takes its dimensions from the manager's previousNumberOfRows
                        // and previousNumberOfCols rather than from level._GridSize.
                        var board = GridUtil.FindPath(level.elementsPairs, closePair.element.index, i, gridSize, attrib.previousNumberOfRows, attrib.previousNumberOfCols);
                        // The element is shifted only when a path from it to the empty cell
                        // exists; otherwise the cell stays empty for this pass.
                        if (GridUtil.GetGridPath(board, closePair.element.index, i).Count != 0)
                            GridUtil.ShiftToGridCell(closePair, i, attrib);
                    }
                }
                levelCreated = true;
                // The board counts as finished only when no cell is left unused.
                for (int i = 0; i < gridSize; ++i)
                {
                    if (!GridUtil.GridCellUsed(level.elementsPairs, i))
                    {
                        levelCreated = false;
                        break;
                    }
                }
            }
            // A failed fill restarts the whole generation, including a new pair count and new
            // random paths.
            if (problemInCreation)
                Generate(level, attrib);
        }

        #endregion " Public Methods "
    }
}

#endregion " Random Level Generator "

#region " Singleton Manager "

namespace Assets.Main.Draw_Lines_Extra.Scripts.Utility {
    public class SingletonManager : MonoBehaviour
    {
        #region " Main Memebers "

        public GameObject[] managers;

        #endregion " Main Memebers "

        #region " Initialization "

        private void Awake()
        {
            InitManagers();
        }

        private void InitManagers()
        {
            if (managers == null) return;

            foreach (var manager in managers)
            {
                // Instantiate appends a clone suffix to names, so the copy is renamed to the
                // prefab name; this lets the name lookup find it, and any scene object already
                // carrying the name prevents a second copy.
                var instance = GameObject.Find(manager.name);
                if (instance != null) continue;

                var go = (GameObject)Instantiate(manager, Vector3.zero, Quaternion.identity);
                go.name = manager.name;
            }
        }

        #endregion " Initialization "
    }
}

#endregion " Singleton Manager "
