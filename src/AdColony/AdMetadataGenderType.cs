/*
 * Gender values for ad metadata; Unknown is 0, the default for an unset field.
 */
namespace AdColony
{
    public enum AdMetadataGenderType
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    };
}
