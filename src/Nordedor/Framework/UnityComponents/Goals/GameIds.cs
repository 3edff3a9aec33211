namespace Nordedor.Framework.UnityComponents.Goals
{
    // Ids of the hub's games (GameDefinition._Id).
    public enum GameIds
    {
        TicTacToe = 0,
        BubbleShooter = 1,
        SuperLines = 2,
        HexPuzzle = 3,
        Tetris = 4
    }
}
