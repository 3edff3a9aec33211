/// <summary>
/// Sound pocket kinds: Additive is 0 and Subtractive is 1.
/// </summary>
public enum SoundPocketType
{
    Additive = 0,
    Subtractive = 1
}
