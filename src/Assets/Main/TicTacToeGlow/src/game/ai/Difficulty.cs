/*
 * AI difficulty settings, UltraEasy through Nightmare plus Tutorial and MinMaxAI, with implicit
 * values 0 to 9.
 */
namespace Assets.Main.TicTacToeGlow.src.game.ai {
    public enum Difficulty {
        UltraEasy,

        Easy,

        EasyMedium,

        Medium,

        MediumHard,

        Hard,

        HardCore,

        Nightmare,

        Tutorial,

        MinMaxAI
    }
}
