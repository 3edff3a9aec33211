/*
 * Marital status values for ad metadata; Unknown is 0, the default value.
 */
namespace AdColony
{
    public enum AdMetadataMaritalStatusType
    {
        Unknown = 0,
        Single = 1,
        Married = 2
    };
}
