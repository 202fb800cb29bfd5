/*
 * Runs the app's advertising and a few social helpers, picking ad networks by device language.
 * Japanese devices use the I-mobile plugin for banners, rectangles, spot-in interstitials and a
 * text popup; every other language uses the AdMob controller for banners and rectangles and
 * Chartboost for interstitials. Awake calls Init, which registers the first instance as a
 * scene-surviving singleton, sets up the chosen network and wires native-ad callbacks. The Show,
 * Request and Refresh methods all depend on that setup having run. The file also covers a one-time
 * review prompt stored in PlayerPrefs, share links, and screen-ratio helpers that read Android
 * display metrics.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using TapjoyUnity;
using System;

public class AdManager : MonoBehaviour
{
	/// <summary>
	/// Set by the first Init to run, and null before that, so Instance returns null until some
	/// AdManager has woken.
	/// </summary>
	private static AdManager instance;

	private string PREF_NOW_MOVIE_AD_NO = "PREF_NOW_MOVIE_AD_NO";

	//厳選タイムスケール動画の種類
	private enum MOVIE_AD_TYPE
	{
		UNITY_ADS,
		APPLIPROMOTION,
		MAX
	}

	private bool mMovieAdShowFlg;

	private MOVIE_AD_TYPE mMovieAdShowNo;

	private int mNowMovieCheckNo;

	//動画広告読み込み前回実行時間
	private string MOVIE_AD_FLG = "MOVIE_AD_FLG";
	private string MOVIE_AD_SAVE_TIME = "MOVIE_AD_SAVE_TIME";
	private double MOVIE_TIME_SPAN = 180;

	// ********************************
	// I-mobile
	// ********************************
	
	public string I_MOBILE_PUBLISHER_ID;
	public string I_MOBILE_MEDIA_ID;
	public string I_MOBILE_SPOT_IN_ID_0;
	public string I_MOBILE_SPOT_IN_ID_1;
	public string I_MOBILE_SPOT_BANNER_TOP_ID;
	public string I_MOBILE_SPOT_BANNER_BOTTOM_ID;
	public int I_MOBILE_PERCENTAGE;
	public string I_MOBILE_RECTANGLE_ID;

	public string I_MOBILE_NATIVE_ID_0;
	public string I_MOBILE_NATIVE_ID_1;

	/// <summary>
	/// Native ad slot 0: it is the only slot with a house-ad fallback and a load animation hook.
	/// </summary>
	public NATIVE_AD_PARAM mImNativeAdParam;
	/// <summary>
	/// Slot 1 is filled by its own plugin callback.
	/// </summary>
	public NATIVE_AD_PARAM mImNativeAdParam2;
	/// <summary>
	/// Slot 2 has no request of its own. Slot 1's callback copies the same ad into this view, so
	/// slots 1 and 2 always show identical content.
	/// </summary>
	public NATIVE_AD_PARAM mImNativeAdParam3;

	/// <summary>
	/// Per-slot native ad state. mAdObj must be assigned in the inspector, because the callbacks
	/// and the Show methods dereference it without a null check. mIsAdInit turns true only after a
	/// non-null ad arrives. mAdReceiver blocks a second request from RequestNativeAd and is never
	/// cleared here.
	/// </summary>
	[System.Serializable]
	public class NATIVE_AD_PARAM
	{
		public NativeAdManager mAdObj;
		public bool mIsAdInit;
		public IMobileNativeAdObject mAdData;

		public System.Action<IMobileNativeAdObject[]> mImAdCallBack;

		public bool mAdReceiver;

		public NATIVE_AD_PARAM()
		{
			mAdObj = null;
			mIsAdInit = false;
			mAdData = null;
			mImAdCallBack = null;
			mAdReceiver = false;
		}
	}


	// 広告表示位置定義 下の定義がAdMobの表示位置定義に使用されています
	// この順番で使用してください
	// TextAnchor.UpperLeft = 0,
	// TextAnchor.UpperCenter = 1,
	// TextAnchor.UpperRight = 2,
	// TextAnchor.MiddleLeft = 3,
	// TextAnchor.MiddleCenter = 4,
	// TextAnchor.MiddleRight = 5,
	// TextAnchor.LowerLeft = 6,
	// TextAnchor.LowerCenter= 7,
	// TextAnchor.LowerRight = 8
	public enum BANNER_POS
	{
		/// <summary>
		/// Each switch in this class handles TOP, CENTER and BOTTOM explicitly, so MAX passes
		/// through every switch without effect.
		/// </summary>
		TOP = 0,
        CENTER,
		BOTTOM,
		MAX
	}
	
	/// <summary>
	/// View ids returned by the plugin's show call. They are meaningful only once the matching init
	/// flag is true.
	/// </summary>
	private int miMobileBannerViewIdTop;
	private int miMobileBannerViewIdBottom;
	private bool miMobileRectangleShowFlg;
	private int miMobileRectangle;
	/// <summary>
	/// These three flags pair with the three rectangle view ids below and are passed by ref into
	/// ShowiMobileRectangleView, which writes both back.
	/// </summary>
	private bool miMobileRectangleInitFlg = false;
	private bool miMobileRectangleInitFlgBottom = false;
	private bool miMobileRectangleInitFlgMiddle = false;
	private int miMobileRectangleViewIdTop;
    private int miMobileRectangleViewIdMiddle;
    private int miMobileRectangleViewIdBottom;
	
	public string I_MOBILE_TEXTPOPUP_ID;
	private bool mShowTextPopUpFlg;

	public Texture2D[] mNativeHouseAd;
	public Texture2D[] mNativeHouseAdEn;
	/// <summary>
	/// Row index into the house-ad title, description and texture tables. It advances after each
	/// house-ad fill of slot 0 and wraps modulo the texture array length.
	/// </summary>
	private int mNativeHouseAdNo;
	/// <summary>
	/// One row per house ad: column 0 holds the English text and column 1 the Japanese text, chosen
	/// by IsEnglish.
	/// </summary>
	private string[,] mNativeHouseAdTitle = new string[,]
	{
		{"World Spin","世界の中心で回る"},
		{"Strike Gate","ストライクゲート"},
	};
	private string[,] mNativeHouseAdDesc = new string[,]
	{
		{"Press the switch to clear! An action-puzzle game that anyone can enjoy!!","スイッチを押すとクリア！ 手軽に簡単に誰でもできるアクションパズルが登場！！"},
		{"The goal Irero to the target using the puck! Many missions are waiting for you!", "引っ張る強さと反射がポイント！ パックを弾いてターゲットをゴールへ入れろ！"},
	};

	// ********************************
	// UnityAds
	// ********************************
	public string UNITY_ADS_ID;
	public bool UNITY_ADS_TEST;
	private bool mUnityAdsRedyFlg;

	// ********************************
	// Bead
	// ********************************
	private UnityBeadSDK mBead;

	// ********************************
	// other
	// ********************************
	public string APP_VERSION = "1.0.0";

	// ********************************
	// AdColony
	// ********************************
	public string ADCOLONY_APP_ID = string.Empty;
	public string ADCOLONY_ZONE_ID = string.Empty;
	private bool mAdColonyReadyFlg;

	// ********************************
	// Chartboost
	// ********************************
	public GameObject chartboostObj;

	// ********************************
	// Admob
	// ********************************
	public string ADMOB_AD_TOP_ID;
	public string ADMOB_AD_BOTTOM_ID;
	public string ADMOB_AD_RECTANGLE_ID_1;
    public string ADMOB_AD_RECTANGLE_ID_2;
    public string ADMOB_AD_RECTANGLE_ID_3;
	private GoogleMobileAdBanner mAdMobBannerTop;
	private GoogleMobileAdBanner mAdMobBannerBottom;
	private GoogleMobileAdBanner mAdMobRectangleTop;
    private GoogleMobileAdBanner mAdMobRectangleCenter;
    private GoogleMobileAdBanner mAdMobRectangleBottom;
	private bool mAdMobInterstitialInit;

	// ********************************
	// Tapjoy
	// ********************************
	private String TAPJOY_PLACEMENT_NAME = "DirectPlay";
	private bool mTapjoyConnected;
	private bool mTapjoyViewIsShowing;
	
	private TJPlacement mTapjoyDirectPlay;
	private bool mTapjoyDirectPlayReady;
	private bool mTapjoyGetPointReady;
	private bool mTapjoyVideoComplete;
	
	public delegate void TapjoyCallMethod(int _point);
	private TapjoyCallMethod mTapjoyCallMethod;
	private bool mTaojoyRewardPointRequestWait;

	// ********************************
	// AdManager
	// ********************************
	public delegate void CompleteVideoAdCallMethod(bool _success);

	//２画面表示フラグ
	private bool mTopBannerInitFlg = false;
	private bool mBottomBannerInitFlg = false;
	/// <summary>
	/// Last state set through ShowRectangle for the top and bottom positions, so repeated identical
	/// requests can return early. CENTER has no cached flag.
	/// </summary>
	private bool mRectangleShowFlgTop;
	private bool mRectangleShowFlgBottom;
	
	private CompleteVideoAdCallMethod mCompleteVideoAdCallMethod;

	[HideInInspector]
	public static string SAVE_REVIEW_FLG = "SAVE_REVIEW_FLG";

	[HideInInspector]
	public static string REVIEW_VERSION_NO = "REVIEW_VERSION_NO";

	/// <summary>
	/// Makes the first ShowInterstitial call on a Japanese device show the text popup instead of a
	/// spot-in. It is never set back to true.
	/// </summary>
	private bool firstFlg = true;


	//シングルトン
	public static AdManager Instance
	{
		get
		{
			return instance;
		}
	}

	//生成時に実行
	void Awake()
	{
		// Runs the singleton setup in Awake so it is in place before other objects' Start methods
		// ask for Instance.
		Init();
	}
	
	/// <summary>
	/// Public and repeatable. A second call on the registered instance does nothing, because
	/// instance is neither null nor a different object.
	/// </summary>
	public void Init()
	{
		if ( null == instance ) 
		{
			instance = this;
			// Keeps the ad views, callbacks and plugin observer alive across scene loads.
			DontDestroyOnLoad(this.gameObject);
			
			// 広告表示状態初期化
			mTopBannerInitFlg = false;
			mBottomBannerInitFlg = false;

            if (IsEnglish() == false)
			{
				// APPLIPROMOTIO初期化
				IMobileSdkAdsUnityPlugin.register(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID_0);
				IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_IN_ID_0);

				IMobileSdkAdsUnityPlugin.register(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_IN_ID_1);
				IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_IN_ID_1);

				IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_BANNER_TOP_ID);
				IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_BANNER_TOP_ID);

				IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_SPOT_BANNER_BOTTOM_ID);
				IMobileSdkAdsUnityPlugin.start(I_MOBILE_SPOT_BANNER_BOTTOM_ID);
				IMobileSdkAdsUnityPlugin.registerFullScreen(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_TEXTPOPUP_ID);
				IMobileSdkAdsUnityPlugin.start(I_MOBILE_TEXTPOPUP_ID);
				IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_RECTANGLE_ID);
				IMobileSdkAdsUnityPlugin.start(I_MOBILE_RECTANGLE_ID);
			} 
			else 
			{
				// Admob初期化
				Singleton<AndroidAdMobController>.instance.Init(ADMOB_AD_TOP_ID);
				Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(true);
				AdmobCreateBanner(AdManager.BANNER_POS.TOP, TextAnchor.UpperCenter);
				ShowAdmobBanner(AdManager.BANNER_POS.TOP,false);
				
				Singleton<AndroidAdMobController>.instance.Init(ADMOB_AD_BOTTOM_ID);
				Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(true);
				AdmobCreateBanner(AdManager.BANNER_POS.BOTTOM, TextAnchor.LowerLeft);
				ShowAdmobBanner(AdManager.BANNER_POS.BOTTOM, false);

				//Rectangleが空じゃない場合に初期化処理
				if( ADMOB_AD_RECTANGLE_ID_1 != string.Empty)
				{
                    Singleton<AndroidAdMobController>.instance.Init(ADMOB_AD_RECTANGLE_ID_1);
                    Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(true);
					AdmobCreateRectangle(TextAnchor.UpperCenter);
					ShowAdmobRectangle( BANNER_POS.TOP, false );
				}

                if (ADMOB_AD_RECTANGLE_ID_2 != string.Empty)
                {
                    Singleton<AndroidAdMobController>.instance.Init(ADMOB_AD_RECTANGLE_ID_2);
                    Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(true);
                    AdmobCreateRectangle(TextAnchor.MiddleCenter);
                    ShowAdmobRectangle(BANNER_POS.CENTER, false);
                }

                if (ADMOB_AD_RECTANGLE_ID_3 != string.Empty)
                {
                    Singleton<AndroidAdMobController>.instance.Init(ADMOB_AD_RECTANGLE_ID_3);
                    Singleton<AndroidAdMobController>.instance.TagForChildDirectedTreatment(true);
                    AdmobCreateRectangle(TextAnchor.LowerCenter);
                    ShowAdmobRectangle(BANNER_POS.BOTTOM, false);
                }
			}

			// ネイティブ広告関連の初期化
			IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID,I_MOBILE_NATIVE_ID_0);
			IMobileSdkAdsUnityPlugin.start(I_MOBILE_NATIVE_ID_0);
			
			// Stores the first element even when it is null, but fills the view only for a
			// non-null ad. Titles of up to 13 characters are kept; longer ones keep their first 10
			// characters plus an ellipsis. For example, a 15-character title becomes Remove(10,
			// 5), which leaves 10 characters plus the suffix.
			mImNativeAdParam.mImAdCallBack = (IMobileNativeAdObject[] adArray) =>
			{
				mImNativeAdParam.mAdData = adArray[0];

				if (null != adArray[0])
				{
					if (mImNativeAdParam.mAdObj.mAdTitle != null)
					{
						
						mImNativeAdParam.mAdObj.mAdTitle.text = (mImNativeAdParam.mAdData.AdTitle.Length <= 13) ?
							mImNativeAdParam.mAdData.AdTitle : mImNativeAdParam.mAdData.AdTitle.Remove(10, mImNativeAdParam.mAdData.AdTitle.Length - 10) + " ・・・";
					}

					if (mImNativeAdParam.mAdObj.mAdDescription != null)
					{
						mImNativeAdParam.mAdObj.mAdDescription.text = mImNativeAdParam.mAdData.AdDescription;
					}
					
					if( mImNativeAdParam.mAdObj.mAdTex != null )
					{
						mImNativeAdParam.mAdObj.mAdTex.texture = mImNativeAdParam.mAdData.AdImage;
					}

					// The click handler comes from the ad data, so taps are routed through the
					// plugin's own listener.
					mImNativeAdParam.mAdObj.SetAdClickEvent(mImNativeAdParam.mAdData.getClickListener());
					
					mImNativeAdParam.mIsAdInit = true;
				}
			};
			
			IMobileSdkAdsUnityPlugin.registerInline(I_MOBILE_PUBLISHER_ID, I_MOBILE_MEDIA_ID, I_MOBILE_NATIVE_ID_1);
			IMobileSdkAdsUnityPlugin.start(I_MOBILE_NATIVE_ID_1);
			
			// Same fill as slot 0 but without title truncation. Afterwards the same ad is copied
			// into slot 2's view, and both slots become ready in the same call.
			mImNativeAdParam2.mImAdCallBack = (IMobileNativeAdObject[] adArray) =>
			{
				mImNativeAdParam2.mAdData = adArray[0];

				if (null != adArray[0])
				{
					if (mImNativeAdParam2.mAdObj.mAdTitle != null)
					{
						mImNativeAdParam2.mAdObj.mAdTitle.text = mImNativeAdParam2.mAdData.AdTitle;
					}

					if (mImNativeAdParam2.mAdObj.mAdDescription != null)
					{
						mImNativeAdParam2.mAdObj.mAdDescription.text = mImNativeAdParam2.mAdData.AdDescription;
					}

					if( mImNativeAdParam2.mAdObj.mAdTex != null )
					{
						mImNativeAdParam2.mAdObj.mAdTex.texture = mImNativeAdParam2.mAdData.AdImage;
					}

					mImNativeAdParam2.mAdObj.SetAdClickEvent(mImNativeAdParam2.mAdData.getClickListener());
                    
					mImNativeAdParam2.mIsAdInit = true;

					//同時
					if (mImNativeAdParam3.mAdObj.mAdTitle != null)
					{
						mImNativeAdParam3.mAdObj.mAdTitle.text = mImNativeAdParam2.mAdData.AdTitle;
					}
					
					if (mImNativeAdParam3.mAdObj.mAdDescription != null)
					{
						mImNativeAdParam3.mAdObj.mAdDescription.text = mImNativeAdParam2.mAdData.AdDescription;
					}
					
					if( mImNativeAdParam3.mAdObj.mAdTex != null )
					{
						mImNativeAdParam3.mAdObj.mAdTex.texture = mImNativeAdParam2.mAdData.AdImage;
					}

					mImNativeAdParam3.mAdObj.SetAdClickEvent(mImNativeAdParam2.mAdData.getClickListener());

					mImNativeAdParam3.mIsAdInit = true;
				}
			};
			
			// IMobileSdkAdsUnityPluginのオブザーバー登録
			IMobileSdkAdsUnityPlugin.addObserver(this.gameObject.name);

			// Bead480AD初期化
			mBead = new UnityBeadSDK();
			// Creates the Bead SDK object that ShowBead uses. Only the instance that passes the
			// singleton check gets it.
			mBead.initializeBead480AD( "YOUR_BEAD_APP_ID" );

		}
		else if ( instance != this ) 
		{
			// A later copy removes its own GameObject, so only one AdManager survives a scene
			// reload.
			Destroy ( this.gameObject );
		}
	}

	private void OnDisable()
	{

	}

	// ********************************
	// バナー広告表示
	// ********************************
	
	// バナー広告を表示／非表示する
	// ----- Parameters -----
	// BANNER_POS _pos: バナー広告の表示位置
	// bool _flg: 表示フラグ　TRUEで表示、FALSEで非表示する
	// ----- Return -----
	// <none>
	public void ShowBanner( BANNER_POS _pos, bool _flg )
	{
        // The branch must match the network that Init set up for this language.
        if (IsEnglish() == false)
		{
			ShowiMobileBanner(_pos,_flg);
		}
		else 
		{
			ShowAdmobBanner(_pos, _flg);
		}
	}
	
	// レクタングル広告を表示／非表示する
	// ----- Parameters -----
	// BANNER_POS _pos: バナー広告の表示位置
	// bool _flg: 表示フラグ　TRUEで表示、FALSEで非表示する
	// ----- Return -----
	// <none>
	public bool ShowRectangle( BANNER_POS _pos, bool _flg = true, bool _decisionFlg = false )
	{
		switch( _pos )
		{
            case BANNER_POS.TOP:
			{
				if( mRectangleShowFlgTop == _flg )
				{
					return mRectangleShowFlgTop;
				}
				break;
			}

			case BANNER_POS.BOTTOM:
			{
				if( mRectangleShowFlgBottom == _flg )
				{
					return mRectangleShowFlgBottom;
				}
				break;
			}
		}

		if( _flg )
		{
			if( IsEnglish() )
			{
				ShowAdmobRectangle(_pos,_flg);
			}
			else
			{
				ShowiMobileRectangle(_pos,_flg);
			}
		}
		else
		{
			// 広告を非表示
			if( IsEnglish() ) ShowAdmobRectangle(_pos,_flg);
			ShowiMobileRectangle(_pos,_flg);
		}

		// The cached state is updated only after the SDK calls, so the early-return check above
		// compares against the last applied request.
		switch( _pos )
		{
            case BANNER_POS.TOP:
				mRectangleShowFlgTop = _flg;
				break;
				
			case BANNER_POS.BOTTOM:
				mRectangleShowFlgBottom = _flg;
				break;
		}

		switch( _pos )
		{
            case BANNER_POS.TOP:
				return mRectangleShowFlgTop;
				
			case BANNER_POS.BOTTOM:
				return mRectangleShowFlgBottom;
				
            case BANNER_POS.CENTER:
                return false;
		}

		return false;
	}
	
	// インタースティシャル表示を実行
	// ----- Parameters -----
	// <none>
	// ----- Return -----
	// <none>
	public void ShowInterstitial(int _no = 0)
	{
		
        if (IsEnglish() == false)
		{
			if (firstFlg)
			{
				ShowiMobileTextPopUp();
				firstFlg = false;
				return;
			}
			
			switch( _no )
			{
				case 0:
					ShowiMobileSpotIn(0);
					break;

				case 1:
					ShowiMobileSpotIn(1);
					break;

				default :
					ShowiMobileSpotIn(0);
					break;
			}
		}
		else 
		{
			ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
		}
	}

	//スポットインの表示処理
	public void ShowiMobileSpotIn(int _no = 0)
	{
		switch( _no )
		{
			case 0:
				IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_IN_ID_0);
			break;

			case 1:
				IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_IN_ID_1);
			break;

			default :
				IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_IN_ID_0);
			break;
		}

	}
	
	//I-mobileのバナー関連の処理が行われている
	public void ShowiMobileBanner( AdManager.BANNER_POS _pos, bool _flg = true )
	{
        if (_pos == BANNER_POS.TOP)
		{
			if( mTopBannerInitFlg )
			{
				IMobileSdkAdsUnityPlugin.setVisibility(miMobileBannerViewIdTop,_flg);
			}
			else
			{
				if( _flg )
				{
					miMobileBannerViewIdTop = IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_BANNER_TOP_ID,
					                                                      IMobileSdkAdsUnityPlugin.AdType.Static,
					                                                      IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
					                                                      IMobileSdkAdsUnityPlugin.AdValignPosition.Top,
					                                                      true);
	
					mTopBannerInitFlg = true;
				}
			}
		}
        else if (_pos == BANNER_POS.BOTTOM)
		{
			if( mBottomBannerInitFlg )
			{
				IMobileSdkAdsUnityPlugin.setVisibility(miMobileBannerViewIdBottom,_flg);
			}
			else
			{
				if( _flg )
				{
					miMobileBannerViewIdBottom = IMobileSdkAdsUnityPlugin.show(I_MOBILE_SPOT_BANNER_BOTTOM_ID,
					                                                         IMobileSdkAdsUnityPlugin.AdType.Static,
					                                                         IMobileSdkAdsUnityPlugin.AdAlignPosition.Left,
					                                                         IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom,
					                                                         true);
	
					mBottomBannerInitFlg = true;
				}

			}
		}

	}

	//TextPopUpをI-mobileから呼び出している
	public void ShowiMobileTextPopUp(int _no = 0)
	{
		// Every value of _no shows the same text popup spot.
		switch( _no )
		{
			case 0:
				IMobileSdkAdsUnityPlugin.show(I_MOBILE_TEXTPOPUP_ID);
				break;
				
			case 1:
				IMobileSdkAdsUnityPlugin.show(I_MOBILE_TEXTPOPUP_ID);
				break;
				
			default :
				IMobileSdkAdsUnityPlugin.show(I_MOBILE_TEXTPOPUP_ID);
				break;
		}

	}

	//I-mobileのレクタングル関連の処理が行われている
	public void ShowiMobileRectangle( AdManager.BANNER_POS _pos, bool _flg)
	{
		switch( _pos )
		{
            case BANNER_POS.TOP:
			{
				ShowiMobileRectangleView(ref miMobileRectangleInitFlg, ref miMobileRectangleViewIdTop, IMobileSdkAdsUnityPlugin.AdValignPosition.Top, _flg);
				break;
			}

			case BANNER_POS.CENTER:
			{
				ShowiMobileRectangleView(ref miMobileRectangleInitFlgMiddle, ref miMobileRectangleViewIdMiddle, IMobileSdkAdsUnityPlugin.AdValignPosition.Middle, _flg);
				break;
			}
				
			case BANNER_POS.BOTTOM:
			{
				ShowiMobileRectangleView(ref miMobileRectangleInitFlgBottom, ref miMobileRectangleViewIdBottom, IMobileSdkAdsUnityPlugin.AdValignPosition.Bottom, _flg);
				break;
			}
		}
	}

	// As the banners': a position's view is made on its first show, then only its visibility is toggled.
	void ShowiMobileRectangleView( ref bool _initFlg, ref int _viewId, IMobileSdkAdsUnityPlugin.AdValignPosition _valign, bool _flg )
	{
		if( _initFlg )
		{
			IMobileSdkAdsUnityPlugin.setVisibility(_viewId,_flg);
		}
		else if( _flg )
		{
			// Because the flag and id are ref parameters, the new view id and init flag are
			// written straight into the caller's fields. A hide before the first show creates
			// nothing.
			_viewId = IMobileSdkAdsUnityPlugin.show(I_MOBILE_RECTANGLE_ID,
			                                        IMobileSdkAdsUnityPlugin.AdType.Static,
			                                        IMobileSdkAdsUnityPlugin.AdAlignPosition.Center,
			                                        _valign,
			                                        true);
			_initFlg = true;
		}
	}
	
	// ネイティブ広告表示の表示
	// ----- Parameters -----
	// int _no : 0,1    表示するネイティブ広告バナーを選択
	// bool _flg: 表示フラグ　TRUEで表示、FALSEで非表示する
	// ----- Return -----
	// <none>
	public void ShowNativeAd(int _no = 0, bool _flg = true)
	{
		switch( _no )
		{
			case 0:
				if (mImNativeAdParam.mIsAdInit)
				{
					mImNativeAdParam.mAdObj.Show(_flg);
				}
				else
				{
					if( _flg )
					{
						if (mImNativeAdParam.mAdObj.mAdTitle != null)
						{
							mImNativeAdParam.mAdObj.mAdTitle.text = mNativeHouseAdTitle[mNativeHouseAdNo,(IsEnglish()?0:1)];
						}

						if (mImNativeAdParam.mAdObj.mAdDescription != null)
						{
							mImNativeAdParam.mAdObj.mAdDescription.text = mNativeHouseAdDesc[mNativeHouseAdNo,(IsEnglish()?0:1)];
						}

						if( IsEnglish() )
						{
							if( mImNativeAdParam.mAdObj.mAdTex != null )
							{
								mImNativeAdParam.mAdObj.mAdTex.texture = mNativeHouseAdEn[mNativeHouseAdNo];
							}

							mImNativeAdParam.mAdObj.SetHouseAdClickListener(mNativeHouseAdNo);
							// The rotation wraps at the texture array length. With two textures
							// the index goes 0, 1, 0, and so on.
							mNativeHouseAdNo = (mNativeHouseAdNo + 1) % mNativeHouseAdEn.Length;
						}
						else
						{
							if( mImNativeAdParam.mAdObj.mAdTex != null )
							{
								mImNativeAdParam.mAdObj.mAdTex.texture = mNativeHouseAd[mNativeHouseAdNo];
							}

							mImNativeAdParam.mAdObj.SetHouseAdClickListener(mNativeHouseAdNo);
							mNativeHouseAdNo = (mNativeHouseAdNo + 1) % mNativeHouseAd.Length;
						}
					}

					mImNativeAdParam.mAdObj.Show(_flg);
				}
				break;
				
			case 1:
				if (mImNativeAdParam2.mIsAdInit)
				{
					mImNativeAdParam2.mAdObj.Show(_flg);
				}
				break;

			case 2:
				if (mImNativeAdParam3.mIsAdInit)
				{
                    Debug.Log("ネイティブ広告初期化完了の場合");
					mImNativeAdParam3.mAdObj.Show(_flg);
				}
                Debug.Log("mImNativeAdParam3.mAdObj.Show (_flg);");
				break;
		}
	}
	
	// ネイティブ広告表示の広告情報をリクエストする
	// ----- Parameters -----
	// int _no : 0,1    リクエストするネイティブ広告バナーを選択
	// ----- Return -----
	// <none>
	public void RequestNativeAd(int _no)
	{
		switch( _no )
		{
			case 0:
				if (!mImNativeAdParam.mAdReceiver)
				{
					mImNativeAdParam.mAdReceiver = true;
					IMobileSdkAdsUnityPlugin.getNativeAdData(I_MOBILE_NATIVE_ID_0, mImNativeAdParam.mImAdCallBack, true);
				}
				break;
				
			case 1:
				if (!mImNativeAdParam2.mAdReceiver)
				{
					mImNativeAdParam2.mAdReceiver = true;
					IMobileSdkAdsUnityPlugin.getNativeAdData(I_MOBILE_NATIVE_ID_1, mImNativeAdParam2.mImAdCallBack, true);
				}
				break;
		}
	}
	
	// ネイティブ広告が表示されているか
	// ----- Parameters -----
	// int _no : 0,1    リクエストするネイティブ広告バナーを選択
	// ----- Return -----
	// bool :   表示中 → true, 表示中じゃない → false
	public bool IsShowNativeAd(int _no)
	{
		switch( _no )
		{
			case 0:
				return mImNativeAdParam.mAdObj.gameObject.activeSelf;

			case 1:
				return mImNativeAdParam2.mAdObj.gameObject.activeSelf;

			case 2:
				return mImNativeAdParam3.mAdObj.gameObject.activeSelf;
				
			default :
				break;
		}
		return false;
	}
	
	// ネイティブ広告毎回表示アニメーション（優先的に行いたい場合にコールバック関数で）
	// ----- Parameters -----
	// <none>
	// ----- Return -----
	// <none>
	public void NativeLoadStart( Action _callBack )
	{
		mImNativeAdParam.mAdObj.LoadStart(_callBack);
	}

	// ********************************
	// I-mobile関連処理
	// ********************************
	//I-mobileのスポットインの起動が成功した時の処理
	private void imobileSdkAdsSpotDidReady(string value)
	{
	}
	
	//I-mobileのスポットインの起動が失敗した時の処理
	private void imobileSdkAdsSpotDidFail(string value)
	{
		//ネイティブ広告が空白の場合、再度リクエストする
		if(!mImNativeAdParam.mIsAdInit && value.IndexOf(I_MOBILE_NATIVE_ID_0) >= 0)
		{
			mImNativeAdParam.mAdReceiver = true;
			IMobileSdkAdsUnityPlugin.getNativeAdData(I_MOBILE_NATIVE_ID_0, mImNativeAdParam.mImAdCallBack, true);
		}
		else if(!mImNativeAdParam2.mIsAdInit && value.IndexOf(I_MOBILE_NATIVE_ID_1) >= 0)
		{
			mImNativeAdParam2.mAdReceiver = true;
			IMobileSdkAdsUnityPlugin.getNativeAdData(I_MOBILE_NATIVE_ID_1, mImNativeAdParam2.mImAdCallBack, true);
		}
	}
	
	//I-mobileのスポットインの起動時表示成功時の処理
	private void imobileSdkAdsSpotDidShow(string value)
	{
	}
	
	//I-mobileのスポットイン表示時のクリック時の処理
	private void imobileSdkAdsSpotDidClick(string value)
	{
	}
	
	//I-mobileのスポットイン表示終了時の処理
	private void imobileSdkAdsSpotDidClose(string value)
	{
	}
	
	// ********************************
	// Admob関連処理
	// ********************************
	public void ShowAdmobBanner(AdManager.BANNER_POS _pos, bool _flg = true)
	{
		switch( _pos )
		{
         	case BANNER_POS.TOP:
			{
				if( _flg )
				{
					mAdMobBannerTop.Show();
				}
				else
				{
					//表示を「非」表示にしています
					mAdMobBannerTop.Hide();
					//ロード完了時に表示フラグをオフ
					mAdMobBannerTop.ShowOnLoad = false;
				}
				break;
			}
				
			case BANNER_POS.BOTTOM:
			{
				if( _flg )
				{
					mAdMobBannerBottom.Show();
				}
				else
				{
					//表示を「非」表示にしています
					mAdMobBannerBottom.Hide();
					//ロード完了時に表示フラグをオフ
					mAdMobBannerBottom.ShowOnLoad = false;
				}
				break;
			}
		}

	}

	/// <summary>
	/// Same show and hide pattern for the three rectangle positions. The fields are filled only by
	/// AdmobCreateRectangle.
	/// </summary>
	public void ShowAdmobRectangle(AdManager.BANNER_POS _pos, bool _flg = true)
	{
		switch( _pos )
		{
            case BANNER_POS.TOP:
			{
				if( _flg )
				{
					mAdMobRectangleTop.Show();
				}
				else
				{
					//表示を「非」表示にしています
					mAdMobRectangleTop.Hide();
					//ロード完了時に表示フラグをオフ
					mAdMobRectangleTop.ShowOnLoad = false;
				}
				break;
			}

            case BANNER_POS.CENTER:
            {
                if (_flg)
                {
                    mAdMobRectangleCenter.Show();
                }
                else
                {
                    //表示を「非」表示にしています
                    mAdMobRectangleCenter.Hide();
                    //ロード完了時に表示フラグをオフ
                    mAdMobRectangleCenter.ShowOnLoad = false;
                }
                break;
            }
				
			case BANNER_POS.BOTTOM:
			{
				if( _flg )
				{
					mAdMobRectangleBottom.Show();
				}
				else
				{
					//表示を「非」表示にしています
					mAdMobRectangleBottom.Hide();
					//ロード完了時に表示フラグをオフ
					mAdMobRectangleBottom.ShowOnLoad = false;
				}
				break;
			}
		}
	}

	public void AdmobBannerRefresh(AdManager.BANNER_POS _pos)
	{
		// The null checks make this skip a position whose banner was removed by
		// AdmobBannerDestrouy.
		switch( _pos )
		{
         	case BANNER_POS.TOP:
			{
                if (mAdMobBannerTop != null)
				{
					mAdMobBannerTop.Refresh();
				}
				break;
			}
				
			case BANNER_POS.BOTTOM:
			{
				if (mAdMobBannerBottom != null)
				{
					mAdMobBannerBottom.Refresh();
				}
				break;
			}
		}
	}

	public void AdmobBannerDestrouy(AdManager.BANNER_POS _pos)
	{

		// Destroys the banner by its controller id and clears the field. Create it again with
		// AdmobCreateBanner before showing that position.
		switch( _pos )
		{
         	case BANNER_POS.TOP:
			{
				Singleton<AndroidAdMobController>.instance.DestroyBanner(mAdMobBannerTop.id);
				mAdMobBannerTop = null;
				break;
			}
				
			case BANNER_POS.BOTTOM:
			{
				Singleton<AndroidAdMobController>.instance.DestroyBanner(mAdMobBannerBottom.id);
				mAdMobBannerBottom = null;
				break;
			}
		}

	}
	
	
	/// <summary>
	/// Creates a standard-size banner at explicit x and y coordinates and replaces the stored
	/// reference for that position.
	/// </summary>
	public void AdmobCreateBannerCustomPos(BANNER_POS _pos,int _xPos=320, int _yPos=568)
	{
		switch( _pos )
		{
         	case BANNER_POS.TOP:
			{
				mAdMobBannerTop = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_xPos, _yPos, GADBannerSize.BANNER );
				break;
			}

			case BANNER_POS.BOTTOM:
			{
				mAdMobBannerBottom = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_xPos, _yPos, GADBannerSize.BANNER);
				break;
			}
		}

	}

	public void AdmobCreateBanner(BANNER_POS _pos, TextAnchor _setPos)
	{
		switch( _pos )
		{
         	case BANNER_POS.TOP:
			{
				mAdMobBannerTop = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_setPos,GADBannerSize.BANNER );
				break;
			}

			case BANNER_POS.BOTTOM:
			{
				mAdMobBannerBottom = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_setPos,GADBannerSize.BANNER );
				break;
			}
		}

	}
	
	public void AdmobCreateRectangle( TextAnchor _setPos )
	{
		// The anchor's row picks the field: any upper anchor fills the top rectangle, any middle
		// anchor the centre, and any lower anchor the bottom. For example, LowerCenter sets
		// mAdMobRectangleBottom. Every position uses the medium rectangle size.
		switch( _setPos )
		{
			case TextAnchor.UpperLeft:
			case TextAnchor.UpperCenter:
			case TextAnchor.UpperRight:
			{
				mAdMobRectangleTop = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_setPos,GADBannerSize.MEDIUM_RECTANGLE );
				break;
			}
				
			case TextAnchor.MiddleLeft:
			case TextAnchor.MiddleCenter:
			case TextAnchor.MiddleRight:
            {
                mAdMobRectangleCenter = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_setPos, GADBannerSize.MEDIUM_RECTANGLE);
				break;
			}

			case TextAnchor.LowerLeft:
			case TextAnchor.LowerCenter:
			case TextAnchor.LowerRight:
            {
                mAdMobRectangleBottom = Singleton<AndroidAdMobController>.instance.CreateAdBanner(_setPos, GADBannerSize.MEDIUM_RECTANGLE);
				break;
			}
		}

	}


	// ********************************
	// 	Bead関連処理
	// ********************************
	public void ShowBead()
	{
		// mBead is created only in Init.
		mBead.show480AD();
	}

	// ********************************
	// 	他便利系の処理
	// ********************************
    public void ShowReviewDialog()
    {
        // GetInt returns 0 for a missing key, so the prompt appears until the user accepts.
        // Declining leaves the key unset, and the next call prompts again.
        if (PlayerPrefs.GetInt(SAVE_REVIEW_FLG + REVIEW_VERSION_NO) == 0)
        {
            ShowReview();
        }
    }

    private void ShowReview()
	{
		string comment;
        if (IsEnglish())
        {
            comment =  "If you enjoy playing [There's no tablecloth I can't pull!]," + System.Environment.NewLine +
               "please take a moment to rate the app. Thank you for your support!";
		}
		else
        {
            comment = "『俺に引けないテーブルクロスはない!!』をプレイしていただきありがとうございます！" + System.Environment.NewLine +
				"もしよろしければこのアプリの評価をお願いします！";
		}

        // The labels are set before ShowSelectDialog, so the dialog opens with text in the device
        // language.
        if (IsEnglish())
		{
			DialogManager.Instance.SetLabel ("Rate Now", "Not now","Close");
		}
		else 
		{
			DialogManager.Instance.SetLabel ("今すぐ評価！", "あとで", "Close");
		}

        DialogManager.Instance.ShowSelectDialog(comment,(bool result) =>
        {
			// Only a positive answer opens the store listing and saves the flag, and the flag is
			// saved at once so the choice survives a crash.
			if (result == true)
			{
                Application.OpenURL("market://details?id=com.example.tableclothpull");

				PlayerPrefs.SetInt(SAVE_REVIEW_FLG + REVIEW_VERSION_NO, 1);
				PlayerPrefs.Save();
			}
        });


    }

    public void ShowShare( string _title, string _text)
	{
		AndroidSocialGate.StartShareIntent( _title , _text, "");
	}

    public void ShowShareLine(string _text)
    {
      // The text is URL-escaped as UTF-8 before it is appended to the message query.
      Application.OpenURL("http://line.naver.jp/R/msg/text/?" + WWW.EscapeURL(_text, System.Text.Encoding.UTF8));
    }

	//Twitterでシェアする
	public void ShowShareTwitter(string _text)
	{
		// A fixed hashtag is appended before escaping, so it becomes part of the encoded tweet
		// text.
		Application.OpenURL ("http://twitter.com/intent/tweet?text=" + WWW.EscapeURL(_text+" #俺に引けないテーブルクロスはない！！"));
	}

	//日本語比率を判定して日本語の場合はFALSE,日本語以外の場合にはTRUEが返ってくる
  	public static bool IsEnglish()
	{
        // Any language other than Japanese returns true, not only English. French, for example,
        // takes the AdMob branch. It is static so it works before any instance exists.
        if (Application.systemLanguage.ToString() == "Japanese")
		{
			return false;
		}

		return true;
	}

	//オーバーフロー文字列操作（アプリ名/２行以上のネイティブ広告用）
	string AddPeriodForGameObject(string s)
	{
		// Strings longer than 17 characters keep their first 17 plus "...". A 20-character string
		// becomes 17 + 3 = 20 characters, and a 17-character string is unchanged.
		int defaultMax = 17;
		
		if (s.Length > defaultMax)
		{
			s = s.Substring(0, defaultMax) + "...";
		}
		
		return s;
	}
	
	//オーバーフロー文字列操作　（スチール画像用）
	string DivideStringForGameObject(string s)
	{
		int defaultMax = 17;
		// The pass count comes from the original length: 40 characters give 40 / 17 = 2 passes and
		// 16 give none. Each pass slices the already-modified string, which includes the newlines
		// inserted earlier.
		for (int i = 0; i < s.Length / defaultMax; i++)
		{
			s = s.Substring(0, defaultMax * (i + 1)) + "\n" + s.Substring(defaultMax * (i + 1));
		}
		
		return s;
	}

	/// <summary>
	/// 長辺をdp値に変換し、比較することで判定します。
	/// この場合、1dpは1ピクセルを意味し 2dpで2ピクセルを意味します。
	/// 【縦16:33の図】
	/// 上記の図を例にすると、縦16:横33で縦長の比率の場合、判定を行うとtrueを返し、
	/// 横長の比率の場合は判定結果はfalseを返します。
	/// </summary>
	/// <param name="width">横の特定長(引数で値を指定する場合は、px(ピクセル)の値を渡してください)</param>
	/// <param name="height">縦の特定長(引数で値を指定する場合は、px(ピクセル)の値を渡してください)</param>
	/// <returns>縦長の画面の場合：true, 横長の画面の場合:false</returns>
	private bool IsVerticallyLongAspectRatio(float width, float height){
		/** 縦横比較用変数 */
		float screen_width  = 0;
		float screen_height = 0;

		// Both sides go through the same density conversion, so the ratio is in dp and changes
		// from pixels only by rounding.
		screen_width = getDensitySize(Screen.width);
		screen_height = getDensitySize(Screen.height);

		Debug.Log("screen_width : " + screen_width);
		Debug.Log("screen_height : " + screen_height);

		/** 指定された幅 ÷ 指定された高さにより、画面の比率の予測値を算出 */
		float specifyRatio   = width / height;
		/** 実際の画面サイズの幅 ÷ 実際の画面サイズの高さにより、画面の比率を算出 */
		float actualRatio    = screen_width * 1f / screen_height;
		/** 【比較対象となる比率の差異(指定側 / 実際側)】により、指定された比率より横長か縦長か比較することにより判定する。*/
		float compareNumber  = actualRatio / specifyRatio;

		// Example: given 16 by 33, specifyRatio is about 0.485. A 360 by 640 dp screen gives
		// actualRatio 0.5625, so compareNumber is about 1.16, which is above 1 and returns false
		// (wider than the given ratio).
		if(compareNumber <= 1.0f)
		{
			//縦長：このサイズ以下の場合は、例えば、Xperiaなど携帯端末を切り出している。
			return true;
		}
		else
		{
			//横長：指定された比率より、大きいので、タブレットを切り出して個別サイズを返している。
			return false;
		}
	}
	
	/// <summary>
	/// 端末サイズをdp値に変換
	/// </summary>
	/// <param name="size">サイズ。</param>
	private static int getDensitySize(int size){
		// Queries the current activity's default display through JNI on every call, so it works
		// only on Android and has a per-call cost. The pixel size is divided by density and
		// rounded half up. For example, 1080 px at density 3.0 gives 360.
		AndroidJavaObject metrics = new AndroidJavaObject("android.util.DisplayMetrics");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject windowManager = unityActivity.Call<AndroidJavaObject>("getWindowManager");
		AndroidJavaObject display = windowManager.Call<AndroidJavaObject>("getDefaultDisplay");
		display.Call("getMetrics", new object[]{metrics});
		float scale = metrics.Get<float>("density");
		return (int)((size/scale) + 0.5f);
	}
}
