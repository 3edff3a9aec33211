/// <summary>
/// Dialog display modes, from not showing while others are showing (0) to showing over the current
/// one (4).
/// </summary>
public enum DialogShow
{
    DONT_SHOW_IF_OTHERS_SHOWING = 0,
    REPLACE_CURRENT = 1,
    STACK = 2,
    SHOW_PREVIOUS = 3,
    OVER_CURRENT = 4
}
