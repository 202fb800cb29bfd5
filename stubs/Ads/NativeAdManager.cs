// Stand-in for the native-ad view of the ads SDK (NativeAdManager): shows the house/native ad texts, waits a moment on LoadStart.
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class NativeAdManager : MonoBehaviour
{
	public Text mAdTitle;
	public Text mAdDescription;
	public RawImage mAdTex;

	// How long LoadStart keeps the ad on screen before calling back.
	[SerializeField]
	private float m_LoadTime = 1f;

	// The click target: an ad's click listener, or the house ad number (-1: none).
	public Action AdClickEvent { get; private set; }
	public int HouseAdNo { get; private set; } = -1;

	public void Show(bool flg)
	{
		SdkLog.Log("[Ads] NativeAd " + name + (flg ? " show" : " hide"));
		gameObject.SetActive(flg);
	}

	public void LoadStart(Action callBack)
	{
		SdkLog.Log("[Ads] NativeAd " + name + " LoadStart");
		Show(true);
		StartCoroutine(Load(callBack));
	}

	IEnumerator Load(Action callBack)
	{
		yield return new WaitForSeconds(m_LoadTime);
		if (callBack != null) callBack();
		Show(false);
	}

	public void SetAdClickEvent(Action click)
	{
		AdClickEvent = click;
		HouseAdNo = -1;
	}

	public void SetHouseAdClickListener(int no)
	{
		HouseAdNo = no;
		AdClickEvent = null;
	}
}
