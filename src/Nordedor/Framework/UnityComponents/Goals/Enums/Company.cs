namespace Nordedor.Framework.UnityComponents.Goals.Enums
{
    // The publisher a config is asked for; its name is the server's company argument and the storage key suffix.
    public enum Company
    {
        ArcadeSystem,
        NORDEDOR
    }
}
