/*
 * Root of the XML level data. XmlElement writes each LevelDefVO as a repeated element, with no
 * wrapping list element.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Assets.Main.Common.src.GameModels;

namespace Assets.Main.TicTacToeGlow.src.game.def
{
    [System.Serializable]
    public class LevelDirectory
    {
        [XmlElement("LevelDefVO")]
        public List<LevelDefVO> _LevelDefinisions = new List<LevelDefVO>();
    }
}
