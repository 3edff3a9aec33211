namespace Assets.Main.TicTacToeGlow.src
{
    public class DebugConstants
    {
        /// <summary>
        /// Debug mod za AI playere
        /// </summary>
        public const bool AI_DEBUG_MODE = false;

        public const bool AI_SHIFTING_DEBUG_MODE = false;

        public const bool LEDEBOARD_DEBUG_MODE = false;

        /// <summary>
        /// Debug mod za multiplayer mapu
        /// </summary>
        public const bool MULTIPLAYER_DEBUG_MODE = false;
    }
}
