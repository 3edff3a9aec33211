/*
 * Level setup type fixed to chess level definitions, adding nothing of its own.
 */
using Assets.Main.Common.src.GameModels;
using Nordedor.Framework.UnityComponents.Goals;

namespace Assets.Main.GlowChess.src.game.Models
{
    public class ChessGameLevelSetup : GameLevelSetup<ChessLevelDefinition>
    {

    }
}
