namespace Nordedor.Framework.Utils.Helpers
{
    public static class TinyUnityConstants
    {
        // Id of this application among the games of the hub (GameDefinition._Id); picks its fade colour.
        public const int AppId = 0;
    }
}
