/*
 * Chess mission that reads its level list from game settings and its progress from the chess game
 * state, both matched on the mission id. Clicking a level stores an AI-played setup for it in the
 * shared state, then loads the game scene.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Main.Common.src.GameModels;
using Assets.Main.Common.src.MonoBehaviours;
using Assets.Main.TicTacToeGlow.src.app.model;
using Assets.Main.TicTacToeGlow.src.game.def;
using GameDataEditor;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Main.GlowChess.src.game.Models
{
    public class ChessMission : MonoMission<ChessLevelDefinition>
    {

        public override List<ChessLevelDefinition> GetLevelDefinitions()
        {
             // First throws when no settings entry has this mission id.
             return GameSettings._ChessLevelMissionDefinitions.First(x => x.Key._ID == _MisionId).Value;
        }

        public override void LevelClick(MonoLevel<ChessLevelDefinition> tableLevel)
        {
            GlowChessGameStateVO vo = GameModel.Instance._GameState._GlowChessState;
            ChessGameLevelSetup setup = new ChessGameLevelSetup();
            setup._AiPlay = true;
            setup._Mission = _MisionId;
            setup._LevelDefinition = tableLevel._LevelDefinition;

            // LoadScene takes only the scene name, so the chosen level is left in the shared chess
            // state before the load.
            vo._GameLevelSetup = setup;
            SceneManager.LoadScene("GlowChessGameScene");

        }

        public override int GetLevelsInMission()
        {
            return 6;
        }

        public override Mission GetMissionData()
        {
            return GameModel.Instance._GameState._GlowChessState._MissionStats.FirstOrDefault(x => x._ID == _MisionId);
        }

        protected override int GetLevelsCountBeforeMission()
        {
            // Sums the level counts of all missions with a lower id; with two earlier missions of
            // 6 levels each this gives 12.
            return GameModel.Instance._GameState._GlowChessState._MissionStats.Where(x => x._ID < _MisionId).Sum(x => x._Levels.Count);
        }

        public override bool IsLocked()
        {
            return GetMissionData()._IsLocked;
        }
    }
}
