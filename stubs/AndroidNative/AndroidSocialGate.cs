// Stand-in for the Android native sharing plug-in (AndroidSocialGate): logs the share intent.
public static class AndroidSocialGate
{
	public static void StartShareIntent(string caption, string message, string subject)
	{
		SdkLog.Log("[Share] StartShareIntent \"" + caption + "\" \"" + message + "\" \"" + subject + "\"");
	}
}
