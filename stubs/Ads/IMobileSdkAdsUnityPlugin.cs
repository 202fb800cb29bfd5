// Stand-in for the i-mobile ads SDK (IMobileSdkAdsUnityPlugin): logs each call, shows nothing, native ad requests get no ad.
using System;

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Static }
	public enum AdAlignPosition { Left, Center, Right }
	public enum AdValignPosition { Top, Middle, Bottom }

	static int s_ViewId;

	public static void register(string publisherId, string mediaId, string spotId) { SdkLog.Log("[Ads] IMobile register spot " + spotId + " (publisher " + publisherId + ", media " + mediaId + ")"); }
	public static void registerInline(string publisherId, string mediaId, string spotId) { SdkLog.Log("[Ads] IMobile registerInline spot " + spotId + " (publisher " + publisherId + ", media " + mediaId + ")"); }
	public static void registerFullScreen(string publisherId, string mediaId, string spotId) { SdkLog.Log("[Ads] IMobile registerFullScreen spot " + spotId + " (publisher " + publisherId + ", media " + mediaId + ")"); }
	public static void start(string spotId) { SdkLog.Log("[Ads] IMobile start spot " + spotId); }
	public static void show(string spotId) { SdkLog.Log("[Ads] IMobile show spot " + spotId); }

	// Inline banner: answers a new view id (nothing is shown).
	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool autoRefresh)
	{
		s_ViewId++;
		SdkLog.Log("[Ads] IMobile show spot " + spotId + " " + type + " " + align + " " + valign + " view " + s_ViewId);
		return s_ViewId;
	}

	public static void setVisibility(int viewId, bool visible) { SdkLog.Log("[Ads] IMobile setVisibility view " + viewId + " " + visible); }
	public static void addObserver(string gameObjectName) { SdkLog.Log("[Ads] IMobile addObserver " + gameObjectName); }

	// No native ad is ever filled: the callback gets an array holding null, at once.
	public static void getNativeAdData(string spotId, Action<IMobileNativeAdObject[]> callback, bool loadImage)
	{
		SdkLog.Log("[Ads] IMobile getNativeAdData spot " + spotId);
		if (callback != null) callback(new IMobileNativeAdObject[] { null });
	}
}

// Stand-in for the i-mobile SDK's native ad data (never created by the stand-in: no ad is filled).
public class IMobileNativeAdObject
{
	public string AdTitle;
	public string AdDescription;
	public UnityEngine.Texture2D AdImage;
	public Action getClickListener() { return () => SdkLog.Log("[Ads] IMobile native ad click " + AdTitle); }
}
