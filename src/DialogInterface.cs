/// <summary>
/// Dialog button results use negative values: Positive -1, Negative -2, Neutral -3, so the default
/// 0 matches no member.
/// </summary>
public enum DialogInterface
{
    Positive = -1,
    Negative = -2,
    Neutral = -3
}
