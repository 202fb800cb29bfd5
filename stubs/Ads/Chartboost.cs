// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost, CBLocation): logs each call, shows nothing.
namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		readonly string m_Name;
		CBLocation(string name) { m_Name = name; }
		public override string ToString() { return m_Name; }
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) { SdkLog.Log("[Ads] Chartboost showInterstitial " + location); }
	}
}
