/*
 * Kinds of trigger condition: turns, time, moves or a starting loop.
 */
namespace Assets.Main.TicTacToeGlow.src.game.mechanics.conditions {
    public enum ConditionType {
        TurnInterval,

        TimeInterval,

        MovesInterval,

        StartingLoop
    }
}
