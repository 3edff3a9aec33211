/// <summary>
/// Vungle ad orientation choices: AutoRotate is 0 and MatchVideo is 1.
/// </summary>
public enum VungleAdOrientation
{
    AutoRotate = 0,
    MatchVideo = 1
}
