// Stand-in for the SocialConnector sharing plug-in: logs the shared text.
public static class SocialConnector
{
	public static void Share(string text)
	{
		SdkLog.Log("[Share] SocialConnector.Share \"" + text + "\"");
	}
}
