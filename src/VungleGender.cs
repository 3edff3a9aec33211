/// <summary>
/// Gender values for Vungle, with None at -1, so the C# default of 0 is Male rather than None.
/// </summary>
public enum VungleGender
{
    None = -1,
    Male = 0,
    Female = 1
}
