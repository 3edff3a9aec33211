/*
 * Ad orientations with implicit values: Portrait 0, Landscape 1, All 2.
 */
namespace AdColony
{
    public enum AdOrientationType
    {
        AdColonyOrientationPortrait,
        AdColonyOrientationLandscape,
        AdColonyOrientationAll
    };
}
