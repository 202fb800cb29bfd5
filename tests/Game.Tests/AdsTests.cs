/*
 * Runs Scene_Title in Japanese and English and checks the ad, review, share and sign-in calls
 * against SdkLog, the log of SDK calls. Each test starts with Launch, which empties the log, sets
 * DialogManager to answer no and fetches the AdManager singleton. Count then counts log lines by
 * substring. Japanese launches are expected to use i-mobile spots and English launches AdMob
 * banners and Chartboost interstitials. DialogManager.Answer is static, so a test that sets it to
 * true sets it back.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using Facebook;
using FB;
using TapjoyUnity;
using UnityEngine;
using Xunit;

// Ads, review, sharing and sign-in glue, run through the start's Scene_Title in each language.
public class AdsTests
{
	static AdManager Launch(SystemLanguage language)
	{
		// Calls made by earlier tests stay in the static log, so it is emptied before the scene
		// starts; counts then cover only this launch.
		SdkLog.Calls.Clear();
		// Any select dialog is answered with the second choice unless a test sets Answer to true.
		DialogManager.Answer = false;
		TestSupport.Launch("Scene_Title", language);
		return AdManager.Instance;
	}

	/// <summary>
	/// Counts log lines that contain the text anywhere. Callers end a spot id with a space so that
	/// a longer id beginning with the same digits is not counted.
	/// </summary>
	static int Count(string part) { return SdkLog.Calls.Count(c => c.Contains(part)); }

	[Theory]
	[InlineData(SystemLanguage.Japanese)]
	[InlineData(SystemLanguage.English)]
	public void InitRegistersTheSpotsOfTheLanguage(SystemLanguage language)
	{
		var ad = Launch(language);

		Assert.NotNull(ad);
		// Both native spots are registered inline in every language.
		Assert.Equal(1, Count("IMobile registerInline spot " + ad.I_MOBILE_NATIVE_ID_0 + " "));
		Assert.Equal(1, Count("IMobile registerInline spot " + ad.I_MOBILE_NATIVE_ID_1 + " "));
		Assert.Equal(1, Count("IMobile addObserver " + ad.name));
		if (language == SystemLanguage.Japanese)
		{
			Assert.Equal(1, Count("IMobile register spot " + ad.I_MOBILE_SPOT_IN_ID_0 + " (publisher " + ad.I_MOBILE_PUBLISHER_ID + ", media " + ad.I_MOBILE_MEDIA_ID + ")"));
			Assert.Equal(1, Count("IMobile register spot " + ad.I_MOBILE_SPOT_IN_ID_1 + " "));
			Assert.Equal(1, Count("IMobile registerInline spot " + ad.I_MOBILE_SPOT_BANNER_TOP_ID + " "));
			Assert.Equal(1, Count("IMobile registerInline spot " + ad.I_MOBILE_SPOT_BANNER_BOTTOM_ID + " "));
			Assert.Equal(1, Count("IMobile registerFullScreen spot " + ad.I_MOBILE_TEXTPOPUP_ID + " "));
			Assert.Equal(1, Count("IMobile start spot " + ad.I_MOBILE_RECTANGLE_ID));
			Assert.Equal(0, Count("AdMob"));
		}
		else
		{
			var created = SdkLog.Calls.Where(c => c.Contains("AdMob CreateAdBanner")).ToArray();
			// English creates five AdMob views in a fixed order: the top and bottom banners, then
			// one rectangle each at upper, middle and lower centre.
			Assert.Equal(5, created.Length);
			Assert.EndsWith("BANNER at UpperCenter unit " + ad.ADMOB_AD_TOP_ID, created[0]);
			Assert.EndsWith("BANNER at LowerLeft unit " + ad.ADMOB_AD_BOTTOM_ID, created[1]);
			Assert.EndsWith("MEDIUM_RECTANGLE at UpperCenter unit " + ad.ADMOB_AD_RECTANGLE_ID_1, created[2]);
			Assert.EndsWith("MEDIUM_RECTANGLE at MiddleCenter unit " + ad.ADMOB_AD_RECTANGLE_ID_2, created[3]);
			Assert.EndsWith("MEDIUM_RECTANGLE at LowerCenter unit " + ad.ADMOB_AD_RECTANGLE_ID_3, created[4]);
			// Each created view is expected to be hidden straight away, which gives at least five
			// hide calls.
			Assert.True(Count(" hide") >= 5);
			Assert.Equal(0, Count("IMobile register spot"));
		}
		TestSupport.AssertClean();
	}

	[Fact]
	public void SecondAdManagerInReloadedSceneRemovesItself()
	{
		var ad = Launch(SystemLanguage.English);
		// The register count after the first launch, so that a second count can show the reload
		// added none.
		int registered = Count("register");

		Application.LoadLevel("Scene_Title");
		Engine.Run(0.1f);

		Assert.Equal("Scene_Title", Application.loadedLevelName);
		// Reloading the scene keeps the first AdManager as Instance, and the copy in the new scene
		// removes itself without registering again.
		Assert.Same(ad, AdManager.Instance);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<AdManager>());
		Assert.Equal(registered, Count("register"));
		TestSupport.AssertClean();
	}

	[Theory]
	[InlineData(SystemLanguage.Japanese)]
	[InlineData(SystemLanguage.English)]
	public void BannerAndRectangleShowAndHide(SystemLanguage language)
	{
		var ad = Launch(language);
		bool ja = language == SystemLanguage.Japanese;
		string bottom = ja ? "IMobile show spot " + ad.I_MOBILE_SPOT_BANNER_BOTTOM_ID + " Static Left Bottom" : "show (unit " + ad.ADMOB_AD_BOTTOM_ID + ")";

		// Scene_Title.Start showed the bottom banner; i-mobile makes its view once, then toggles it.
		Assert.Equal(1, Count(bottom));
		ad.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
		// i-mobile ends with the view's visibility flag, and AdMob ends with a hide call.
		Assert.EndsWith(ja ? " False" : " hide", SdkLog.Calls.Last());
		ad.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
		// A second show logs another AdMob show, while i-mobile only toggles its view, so the show
		// count stays at 1.
		Assert.Equal(ja ? 1 : 2, Count(bottom));
		Assert.EndsWith(ja ? " True" : bottom, SdkLog.Calls.Last());

		// The rectangle too: i-mobile makes its view on the first show, then toggles that view.
		string rectangle = ja ? "IMobile show spot " + ad.I_MOBILE_RECTANGLE_ID + " Static Center Top view " : "show (unit " + ad.ADMOB_AD_RECTANGLE_ID_1 + ")";
		int before = SdkLog.Calls.Count;
		Assert.True(ad.ShowRectangle(AdManager.BANNER_POS.TOP, true));
		Assert.Contains(rectangle, SdkLog.Calls.Skip(before).Single());
		// In Japanese the view id is the last word of the show line; in English this is empty
		// because visibility is never checked.
		string view = ja ? "IMobile setVisibility view " + SdkLog.Calls.Last().Split(' ').Last() + " " : "";
		before = SdkLog.Calls.Count;
		Assert.True(ad.ShowRectangle(AdManager.BANNER_POS.TOP, true));
		// Showing a rectangle that is already shown makes no SDK call.
		Assert.Equal(before, SdkLog.Calls.Count);
		Assert.False(ad.ShowRectangle(AdManager.BANNER_POS.TOP, false));
		Assert.EndsWith(ja ? view + "False" : " hide", SdkLog.Calls.Last());
		Assert.True(ad.ShowRectangle(AdManager.BANNER_POS.TOP, true));
		Assert.EndsWith(ja ? view + "True" : rectangle, SdkLog.Calls.Last());
		Assert.Equal(ja ? 1 : 2, Count(rectangle));
		// A rectangle at CENTER uses a different placement: the Middle view in i-mobile or the
		// second AdMob unit.
		Assert.False(ad.ShowRectangle(AdManager.BANNER_POS.CENTER, true));
		Assert.Contains(ja ? "IMobile show spot " + ad.I_MOBILE_RECTANGLE_ID + " Static Center Middle view " : "show (unit " + ad.ADMOB_AD_RECTANGLE_ID_2 + ")", SdkLog.Calls.Last());
		TestSupport.AssertClean();
	}

	[Theory]
	[InlineData(SystemLanguage.Japanese)]
	[InlineData(SystemLanguage.English)]
	public void InterstitialByLanguage(SystemLanguage language)
	{
		var ad = Launch(language);

		ad.ShowInterstitial(1);
		ad.ShowInterstitial();
		if (language == SystemLanguage.Japanese)
		{
			// Lines containing "Static" are banner and rectangle shows, so this keeps only the
			// full-screen i-mobile shows.
			var shown = SdkLog.Calls.Where(c => c.StartsWith("[Ads] IMobile show spot ") && !c.Contains("Static")).ToArray();
			// Substring(24) cuts the prefix "[Ads] IMobile show spot ", which is 6 + 8 + 5 + 5 =
			// 24 characters, and leaves the spot id. The expected order is the text popup, then
			// SPOT_IN_1, then SPOT_IN_0.
			Assert.Equal(new[] { ad.I_MOBILE_TEXTPOPUP_ID, ad.I_MOBILE_SPOT_IN_ID_1, ad.I_MOBILE_SPOT_IN_ID_0 }, shown.Select(c => c.Substring(24)));
			Assert.Equal(0, Count("Chartboost"));
		}
		else
		{
			// English logs three Chartboost interstitials for the two calls made here.
			Assert.Equal(3, Count("Chartboost showInterstitial Default"));
			Assert.Equal(0, Count("IMobile show spot " + ad.I_MOBILE_TEXTPOPUP_ID));
		}
	}

	[Theory]
	[InlineData(SystemLanguage.Japanese, "世界の中心で回る", "ストライクゲート", "HouseAd")]
	[InlineData(SystemLanguage.English, "World Spin", "Strike Gate", "HouseAdEn")]
	public void NativeAdFallsBackToCyclingHouseAds(SystemLanguage language, string title0, string title1, string tex)
	{
		var ad = Launch(language);
		// The native view object whose title, description and texture the test reads.
		var view = ad.mImNativeAdParam.mAdObj;
		// No native ad is ever filled, so every show falls back to house ads.
		Assert.False(ad.mImNativeAdParam.mIsAdInit);

		var desc = new string[3];
		for (int i = 0; i < 3; i++)
		{
			// House ads alternate 0, 1, 0, so the title, texture suffix and HouseAdNo follow i %
			// 2.
			int no = i % 2;
			ad.ShowNativeAd(0, true);
			Assert.True(ad.IsShowNativeAd(0));
			Assert.Equal(no == 0 ? title0 : title1, view.mAdTitle.text);
			desc[i] = view.mAdDescription.text;
			Assert.Equal(tex + no, view.mAdTex.texture.name);
			Assert.Equal(no, view.HouseAdNo);
		}
		// The descriptions repeat with the same period: the first and third match, and the second
		// differs.
		Assert.Equal(desc[0], desc[2]);
		Assert.NotEqual(desc[0], desc[1]);
		ad.ShowNativeAd(0, false);
		Assert.False(ad.IsShowNativeAd(0));
		TestSupport.AssertClean();
	}

	[Fact]
	public void NativeAdIsRequestedOnce()
	{
		var ad = Launch(SystemLanguage.Japanese);

		// Scene_Title.Start asked for both; no ad is filled.
		Assert.Equal(1, Count("getNativeAdData spot " + ad.I_MOBILE_NATIVE_ID_0));
		Assert.Equal(1, Count("getNativeAdData spot " + ad.I_MOBILE_NATIVE_ID_1));
		ad.RequestNativeAd(0);
		ad.RequestNativeAd(1);
		// Scene_Title has already asked for both spots, so further requests make no new SDK call.
		Assert.Equal(1, Count("getNativeAdData spot " + ad.I_MOBILE_NATIVE_ID_0));
		Assert.Equal(1, Count("getNativeAdData spot " + ad.I_MOBILE_NATIVE_ID_1));
		Assert.False(ad.mImNativeAdParam.mIsAdInit || ad.mImNativeAdParam2.mIsAdInit);
	}

	[Fact]
	public void NativeLoadStartShowsTheAdThenCallsBack()
	{
		var ad = Launch(SystemLanguage.English);
		bool called = false;

		ad.NativeLoadStart(() => called = true);
		Assert.True(ad.IsShowNativeAd(0));
		Assert.False(called);
		// The native ad stays up until the callback, which has run and hidden the ad after two
		// seconds.
		Engine.Run(2f);
		Assert.True(called);
		Assert.False(ad.IsShowNativeAd(0));
		TestSupport.AssertClean();
	}

	[Fact]
	public void ShowBeadReachesTheDevicePlugin()
	{
		var ad = Launch(SystemLanguage.Japanese);
		Assert.Contains("AndroidJava: com.unity3d.player.UnityBeadPlugin.show480AD(currentActivity)", TestSupport.Output(ad.ShowBead));
	}

	[Theory]
	[InlineData(SystemLanguage.Japanese, "今すぐ評価！", "あとで")]
	[InlineData(SystemLanguage.English, "Rate Now", "Not now")]
	public void ReviewDialog(SystemLanguage language, string rate, string later)
	{
		var ad = Launch(language);
		// The saved flag's key joins the flag name with the review version number.
		string key = AdManager.SAVE_REVIEW_FLG + AdManager.REVIEW_VERSION_NO;

		string output = TestSupport.Output(() => { ad.ShowReviewDialog(); ad.ShowReviewDialog(); });
		// Two calls with Answer false both show the dialog and pick the later choice, without
		// opening a URL or setting the flag.
		Assert.Equal(2, Count("[" + rate + "|" + later + "] -> " + later));
		Assert.DoesNotContain("OpenURL", output);
		Assert.Equal(0, PlayerPrefs.GetInt(key));

		DialogManager.Answer = true;
		output = TestSupport.Output(() => ad.ShowReviewDialog());
		// Answering yes opens the store page and stores 1 under the key.
		Assert.Contains("Application.OpenURL: market://details?id=", output);
		Assert.Equal(1, PlayerPrefs.GetInt(key));

		// Saved: the next launch does not ask again.
		TestSupport.Restart("Scene_Title", language);
		SdkLog.Calls.Clear();
		AdManager.Instance.ShowReviewDialog();
		Assert.Equal(0, Count("ShowSelectDialog"));
		// Puts the static Answer back to no for later tests.
		DialogManager.Answer = false;
	}

	[Fact]
	public void ShareIntentLineAndTwitter()
	{
		var ad = Launch(SystemLanguage.Japanese);

		ad.ShowShare("Samurai", "Score 100");
		// The share intent gets the title, the text and an empty third argument.
		Assert.Equal(1, Count("[Share] StartShareIntent \"Samurai\" \"Score 100\" \"\""));

		string output = TestSupport.Output(() => { ad.ShowShareLine("Score 100 斬"); ad.ShowShareTwitter("Score 100"); });
		// Substring(21) removes "Application.OpenURL: ", which is 12 + 8 + 1 = 21 characters,
		// leaving each URL.
		var urls = output.Split('\n').Where(l => l.StartsWith("Application.OpenURL: ")).Select(l => l.Trim().Substring(21)).ToArray();
		Assert.Equal(2, urls.Length);
		Assert.StartsWith("http://line.naver.jp/R/msg/text/?Score+100+", urls[0]);
		// The LINE query is the URL-encoded text, with spaces as "+" and the kanji
		// percent-encoded; decoding it gives the text back.
		Assert.Equal("Score 100 斬", HttpUtility.UrlDecode(urls[0].Substring(urls[0].IndexOf('?') + 1)));
		Assert.StartsWith("http://twitter.com/intent/tweet?text=Score+100+%23", urls[1]);
		// The tweet text adds a hashtag after the score, encoded as %23.
		Assert.StartsWith("Score 100 #", HttpUtility.UrlDecode(urls[1].Substring(urls[1].IndexOf('=') + 1)));
	}

	[Fact]
	public void FacebookLoaderReusesTheExistingComponent()
	{
		Launch(SystemLanguage.English);
		var existing = UnityEngine.Object.FindObjectOfType<IOSFacebookLoader>().facebook;
		Assert.NotNull(existing);

		Engine.LoadScene("Scene_Title");
		Engine.Step();
		var loader = UnityEngine.Object.FindObjectOfType<IOSFacebookLoader>();

		// Loading the scene again makes a new loader, but it picks up the IOSFacebook that already
		// exists instead of making a second one.
		Assert.Same(existing, loader.facebook);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<IOSFacebook>());
		TestSupport.AssertClean();
	}

	[Fact]
	public void TapjoyCallbacksAnswerAnEmptyUserId()
	{
		TapjoyRuntimeCallbacks callbacks = new TapjoyCallbacksSample();
		// The sample callbacks return an empty user id.
		Assert.Equal(string.Empty, callbacks.GetFyberUserId());
	}
}
