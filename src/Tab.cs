/// <summary>
/// Two tabs with explicit values: Options 0 and Player 1.
/// </summary>
public enum Tab
{
    Options = 0,
    Player = 1
}
