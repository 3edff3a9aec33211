// Stand-in for the AndroidNativeFunctions plugin: no other app is installed on this machine.
public static class AndroidNativeFunctions
{
    public static bool? isInstalledApp(string package)
    {
        return false;
    }
}
