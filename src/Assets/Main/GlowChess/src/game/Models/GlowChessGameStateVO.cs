/*
 * Serializable chess state: the level setup to play, a tutorial flag that starts true and a
 * mission progress list that starts empty.
 */
using System;
using System.Collections.Generic;
using Assets.Main.Common.src.GameModels;
using GameDataEditor;

namespace Assets.Main.GlowChess.src.game.Models
{
    [Serializable]
    public class GlowChessGameStateVO
    {
        public ChessGameLevelSetup _GameLevelSetup;
        public bool _TriggerOnBoardingTutorial = true;
        public List<Mission> _MissionStats = new List<Mission>();
    }
}
