/*
 * Game outcomes with explicit values; NotSpecified is 3 and Neverending is 4.
 */
namespace Assets.Main.Common.src.GameModels.Enums
{
    public enum GameResult
    {
        Win = 0,
        Lose = 1,
        Draw = 2,
        NotSpecified = 3,
        Neverending = 4
    }
}
