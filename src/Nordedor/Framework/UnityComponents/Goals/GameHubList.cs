/*
 * Builds one hub tile per available game from GameSettings, hides each tile's content, sets its
 * progress, then reveals the tiles one by one through a coroutine. Init must run before
 * AnimateItems, because the coroutine walks the list that Init fills. OnEnable refreshes progress
 * on whatever tiles exist and does nothing while the list is empty. Level totals and completed
 * counts come from a switch on each game's display name, which reads either the shared GameModel
 * state or the SpotIt save data.
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using Game.SpotIt;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Nordedor.Framework.UnityComponents.Utils;
using UnityEngine;

namespace Nordedor.Framework.UnityComponents.Goals
{
    public class GameHubList : MonoBehaviour
    {
        /// <summary>
        /// Template cloned once per game; each clone's GameHubItem is set up for that game.
        /// </summary>
        public GameHubItem _Prefab;
        /// <summary>
        /// Filled by Init in the order of the available games list, and the reveal order follows
        /// it. Each call to Init appends new tiles without clearing earlier ones.
        /// </summary>
        public List<GameHubItem> _GameItems = new List<GameHubItem>();

        void OnEnable()
        {
            UpdateProgress();
        }

        public void Init()
        {
            Log.Debug("Gamov Override");
            List<GameDefinition> games = GameSettings._AvaliableGames;
            
            foreach (var game in games)
            {
                var item = Instantiate(_Prefab, transform).GetComponent<GameHubItem>();
                // Resets the scale to one after parenting so the tile keeps its intended size
                // under this transform.
                item.transform.localScale = Vector3.one;
                item.Init(game);
                // Content starts hidden so that AnimateItems can reveal it later.
                item.HideContent();
                SetItemProgress(item);
                _GameItems.Add(item);
            }
        }

        public void AnimateItems()
        {
            StartCoroutine(AnimationCourutine());
        }

        IEnumerator AnimationCourutine()
        {
            // Types cycle 1, 2, 3, 4, 1 and so on across tiles, and the delay before each tile
            // uses that tile's own type.
            int animationType = 1;
            bool first = true;

            foreach (var item in _GameItems)
            {
                // The first tile appears at once. The second tile (type 2) then waits 0.59 s, and
                // the fifth (type 1 again) waits 0.5 s.
                yield return new WaitForSeconds(first? 0 : GetAnimationTime(animationType));
                item.AnimateShowContent(animationType);
                if(animationType < 4)
                {
                    animationType += 1;
                }
                else
                {
                    animationType = 1;
                }
                first = false;
                
            }
        }

        void UpdateProgress()
        {
            
            foreach(var item in _GameItems)
            {
                SetItemProgress(item);
            }
        }

        void SetItemProgress(GameHubItem item)
        {
            float allLevels = GetAllLevelCount(item._Game);
            float completedLevels = GetCompletedLevelCount(item._Game);
            // Tiles with no completed levels get no progress call, and a tile already showing
            // progress is not cleared here.
            if(completedLevels > 0)
            {
                item.ShowProgress((int)completedLevels, (int)allLevels);
            }
            
        }

        /// <summary>
        /// Type 1 gets 0.5 seconds, and every other value gets 0.59.
        /// </summary>
        public float GetAnimationTime(int animation)
        {
            if(animation == 1)
            {
                return 0.5f;
            }
            return 0.59f;
        }

        public float GetAllLevelCount(GameDefinition forGame)
        {
            // Matching uses the exact display name. Any other name yields 0, so that game's tile
            // never shows progress.
            switch (forGame._Name)
            {
                case "Tic Tac Toe":
                    // The total is the count of levels across all missions, flattened into one
                    // sequence.
                    return GameModel.Instance._GameState._TicTacToeGameState._MissionStats.SelectMany(x => x._Levels).Count();
                case "Bubble Shooter":
                    return GameModel.Instance._GameState._BubbleShooterGameState._BubbleLevelCount;
                case "Draw lines":
                    return GameModel.Instance._GameState._SuperLinesGameState._LinesLevelCount;
                case "Hex Puzzle":
                    return GameModel.Instance._GameState._HexPuzzleGameState._HexaPuzzleLevelCount;
                case "Block Tower":
                    return GameModel.Instance._GameState._TetrisGameState._LevelCount;
                case "Find the Difference":
                    return SpotIt.GetSaveData().LevelsData.Count;
                
                default:
                    break;
            }
            return 0;
        }
        
        public float GetCompletedLevelCount(GameDefinition forGame)
        {
            switch (forGame._Name)
            {
                case "Tic Tac Toe":
                    // Counts only levels flagged completed, drawn from the same flattened list as
                    // the total.
                    return GameModel.Instance._GameState._TicTacToeGameState._MissionStats.SelectMany(x => x._Levels).Count(x => x._Completed);
                case "Bubble Shooter":
                    // These counts are read from win statistics, separate from the level-count
                    // fields used for the totals.
                    return GameModel.Instance._GameState._Statistics._BubbleShhoterLevelWins;
                case "Draw lines":
                    return GameModel.Instance._GameState._Statistics._DrawLinesLevelWins;
                case "Hex Puzzle":
                    return GameModel.Instance._GameState._Statistics._HexPuzzelLevelWins;                    
                case "Block Tower":
                    return GameModel.Instance._GameState._Statistics._TetrisWins;
                case "Find the Difference":
                    // A level counts as done once its progress value is above zero.
                    return (int)SpotIt.GetSaveData().LevelsData.Count(x => x.progress > 0);
                default:
                    break;
            }
            return 0;
        }

    }
}
