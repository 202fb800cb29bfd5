// Stand-in for the Android AdMob plug-in (Singleton<T>, AndroidAdMobController, GoogleMobileAdBanner): logs each call, shows nothing.
using UnityEngine;

public static class Singleton<T> where T : class, new()
{
	static T s_Instance;
	public static T instance { get { return s_Instance ?? (s_Instance = new T()); } }
}

public class AndroidAdMobController
{
	int m_NextId;
	public string UnitId { get; private set; }

	public void Init(string adUnitId) { UnitId = adUnitId; SdkLog.Log("[Ads] AdMob Init " + adUnitId); }
	public void TagForChildDirectedTreatment(bool tag) { SdkLog.Log("[Ads] AdMob TagForChildDirectedTreatment " + tag); }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return Create(size, anchor.ToString()); }
	public GoogleMobileAdBanner CreateAdBanner(int x, int y, GADBannerSize size) { return Create(size, x + "," + y); }

	GoogleMobileAdBanner Create(GADBannerSize size, string where)
	{
		var banner = new GoogleMobileAdBanner(++m_NextId, UnitId, size);
		SdkLog.Log("[Ads] AdMob CreateAdBanner " + banner.id + " " + size + " at " + where + " unit " + UnitId);
		return banner;
	}

	/// <summary>
	/// In this stub DestroyBanner only logs, unlike the plug-in, which removes the banner.
	/// </summary>
	public void DestroyBanner(int id) { SdkLog.Log("[Ads] AdMob DestroyBanner " + id); }
}

public class GoogleMobileAdBanner
{
	public readonly int id;
	public readonly string unitId;
	public readonly GADBannerSize size;
	public bool ShowOnLoad = true;
	public bool IsVisible { get; private set; }

	public GoogleMobileAdBanner(int id, string unitId, GADBannerSize size) { this.id = id; this.unitId = unitId; this.size = size; }

	/// <summary>
	/// In this stub Show only sets IsVisible and logs, and nothing is drawn, unlike the plug-in,
	/// whose banner appears on screen.
	/// </summary>
	public void Show() { IsVisible = true; SdkLog.Log("[Ads] AdMob banner " + id + " show (unit " + unitId + ")"); }
	public void Hide() { IsVisible = false; SdkLog.Log("[Ads] AdMob banner " + id + " hide"); }
	public void Refresh() { SdkLog.Log("[Ads] AdMob banner " + id + " refresh"); }
}
