/*
 * Level component bound to chess level definitions, with no members of its own.
 */
using Assets.Main.Common.src.GameModels;
using Assets.Main.Common.src.MonoBehaviours;

namespace Assets.Main.GlowChess.src.game.Models
{
    public class ChessLevel : MonoLevel<ChessLevelDefinition>
    {
    }
}
