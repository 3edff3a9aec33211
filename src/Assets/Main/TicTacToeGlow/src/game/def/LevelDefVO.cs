/*
 * Serializable per-level settings extending LevelDefBaseVo: mission, wins required, whether a draw
 * wins, win length, human start chance, rotation flag and caption.
 */
using System;
using Assets.Main.Common.src.GameModels;

namespace Assets.Main.TicTacToeGlow.src.game.def
{
    [System.Serializable]
    public class LevelDefVO : LevelDefBaseVo
    {
        public LevelDefVO() { }

        // The campaign mission the level belongs to (level database).
        public int _MissionId { get; set; }

        public int _WinsRequired { get; set; }

        public bool _DrawWinGame { get; set; }

        public int _SymbolsToWin { get; set; }

        public float _ChanceToHumanStart { get; set; }

        public bool _RotateChange { get; set; }

        public string _Caption { get; set; }
    }
}
