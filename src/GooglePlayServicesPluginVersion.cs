/// <summary>
/// Supplies the Google Play Services plugin version as a fixed string.
/// </summary>
public class GooglePlayServicesPluginVersion
{
	public static string GetServicesPluginVersion()
	{
		return "11.8.0";
	}
}
