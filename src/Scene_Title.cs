/*
 * Runs the title screen. Start sets up ads, sound and the katana-select slide. Each frame, Update
 * turns a press and release on a tagged button into a challenge start from that area or into
 * opening the ranking panel, and cancels the tap if the pointer drags away first. Public button
 * handlers play a sound, write the game mode and area into save data, and slide panels with
 * position tweens. The name-entry view blocks all touch handling while it is open, and save data
 * is written when the object is destroyed.
 */
using UnityEngine;
using uTools;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;

public class Scene_Title : MonoBehaviour
{
    /// <summary>
    /// Threshold in screen pixels, measured as horizontal plus vertical distance between press and
    /// current pointer; movement past it counts as a camera drag rather than a tap.
    /// </summary>
    private const float scrolldis=30.0f;
    [SerializeField]
    private Image m_SoundImage;

    // カメラ
    [SerializeField]
    private PlayerController m_Camera;

    // セクションコントローラー
    [SerializeField]
    private SectionController m_SectionController;

    [SerializeField]
    private ChallengeButtonsContoroller m_Controller;

    // 刀選択画面
    [SerializeField]
    private uTweenPosition m_KatanaSelectView;

    [SerializeField]
    private uTweenPosition m_MainMenu;
    [SerializeField]
    private uTweenPosition m_MainMenu2;    

    [SerializeField]
    private uTweenPosition m_Ranking;

    [SerializeField]
    private GameObject m_helpViewobj;
    [SerializeField]
    private InputNameController InputName;
    /// <summary>
    /// While true, Update returns at once, so taps on the name-entry view never reach the buttons
    /// behind it.
    /// </summary>
    bool InputNameViewFlag;

    /// <summary>
    /// Stays true from the press on a tagged button until release or drag-cancel.
    /// </summary>
    bool ButtonTouch;
    /// <summary>
    /// Chooses the action on release: true starts a challenge from the pressed area, false opens
    /// ranking.
    /// </summary>
    bool AreaFlag;

    AreaButton PushAreaButton;

    RankingButton RankingBt;

    Vector3 StartTouchPos;


    public AdManager adManager;

    void Awake()
    {
        // Runs in Awake so the section controller is set up before any Start method uses it.
        m_SectionController.Initialize( m_Camera.transform, Scene_Main.GameMode.Title );
    }

    void Start()
    {
        adManager.Init();
        Time.timeScale = 1;

        // On this screen the back key is handed to the ad manager instead of leaving the scene.
        SingletonMonoBehaviour<BackKey>.Instance.SetBackKeyAction
            (()=>{ 
              AdManager.Instance.ShowBead();
                });


        RectTransform l_rect = (RectTransform)m_KatanaSelectView.transform;
        // Parks the katana-select view one panel height below its place and makes the main menu
        // tween rise by the same height, so playing both forward swaps the panels; with a height
        // of 1280 the view starts at y -1280 and the menu goes to y 1280.
        l_rect.anchoredPosition = new Vector2( 0, -l_rect.rect.height );
        m_KatanaSelectView.from = new Vector3( 0, -l_rect.rect.height, 0 );
        m_MainMenu.to = new Vector3( 0, l_rect.rect.height, 0 );

		
        // The saved flag means sound on, so it is inverted to get the silent state.
        SingletonMonoBehaviour<AudioManager>.Instance.ToggleSilent(!SaveLoad.GetPlayerData().soundToggle);



        SingletonMonoBehaviour<AudioManager>.Instance.PlayBGM("TitleBGM_1");
        SingletonMonoBehaviour<AudioManager>.Instance.RePlayBGM();


        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, true);
        AdManager.Instance.ShowInterstitial();

        AdManager.Instance.RequestNativeAd(0);
        AdManager.Instance.RequestNativeAd(1);

    }

	void Update()
	{
        // Skip input entirely while name entry is open.
        if (InputNameViewFlag)
        {
            return;
        }
		if( Input.GetMouseButtonDown( 0 ) )
		{
			GameObject l_Obj = CheckHitUi.IsTouch( "AreaButton","RankingButton" );
			if( l_Obj != null )
			{
				if( l_Obj.tag == "AreaButton" || l_Obj.tag == "RankingButton" )
				{
					ButtonTouch = true;
					PushAreaButton = l_Obj.GetComponent<AreaButton>();
					PushAreaButton.Touch();
					StartTouchPos = Input.mousePosition;
				}

				AreaFlag = l_Obj.tag == "AreaButton";
			}
		}
		
		// Drag and release are only tracked while the pressed button reports IsUnRock, so a locked
		// button never triggers anything.
		if( ButtonTouch && PushAreaButton.IsUnRock )
		{
			// Example: press at (100,200), pointer now at (120,215): 20 + 15 = 35, which exceeds
			// 30 and cancels the tap.
			float l_distance = Mathf.Abs( StartTouchPos.x - Input.mousePosition.x ) + Mathf.Abs( StartTouchPos.y - Input.mousePosition.y );
			if( l_distance > scrolldis )
			{
				PushAreaButton.Init();
				ButtonTouch = false;
				AreaFlag = false;
			}
			if( Input.GetMouseButtonUp( 0 ) )
			{
				// At a distance of exactly 30 neither the cancel above nor this action fires; the
				// release only resets the button.
				if( l_distance < scrolldis)//カメラのマウス操作と被るのでボタン操作禁止
				{
					
					if(AreaFlag)
					{
						// Marks a checkpoint start and records the pressed area before switching
						// to Challenge mode.
						SaveLoad.GetTempData().isCheckPointStart = true;//チェックポイントからのスタートフラグ
						SaveLoad.data.playerData.SetAreaNum = PushAreaButton.AreaNum;

						SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("TaikoSE_1");


						GameModeSet( Scene_Main.GameMode.Challenge );
						ShowKatanaSelectView(true);
                        
                    }
                    else
                    {
                        PushAreaButton.RankingOpen();
                        RankingOpen();
					}
				}
                // Every release resets the button and both flags, whether or not an action fired.
                PushAreaButton.Init();
                AreaFlag = false;
                ButtonTouch = false;
			}
		}
	}
    public void LoadChallenge()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");


        m_Controller.Show();
    }

    // チャレンジをはじめから始める
    public void NewGameChallenge()
    {
        // Unlike the area-button path, this starts at area 0 with the checkpoint flag off.
        SaveLoad.GetTempData().isCheckPointStart = false;//チェックポイントからのスタートフラグ
        SaveLoad.data.playerData.SetAreaNum = 0;



        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("TaikoSE_1");



        GameModeSet( Scene_Main.GameMode.Challenge );
        ShowKatanaSelectView( true );
    }

	public void LoadGameChallenge()
	{
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        m_Controller.ShowAreaView();
	}

    public void LoadEndless()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("TaikoSE_1");
        GameModeSet( Scene_Main.GameMode.Endless );
        ShowKatanaSelectView( true );
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
    }

    public void OnClickStartButton()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("GameStart");

        // Loads the main scene over a one-second fade; the mode and area must already be set by
        // one of the handlers above.
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel( "Scene_Main", 1f );
        AdManager.Instance.ShowBanner(AdManager.BANNER_POS.BOTTOM, false);
    }

    public void OnClickReturnButton()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        ShowKatanaSelectView( false );
    }

    /// <summary>
    /// Forward slides the main menu up and brings the katana view in; reverse plays the same two
    /// tweens back in the opposite order.
    /// </summary>
    private void ShowKatanaSelectView( bool _show )
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        if( _show )
        {
            m_MainMenu.PlayForward();
            m_KatanaSelectView.PlayForward();
        }
        else
        {
            m_KatanaSelectView.PlayReverse();
            m_MainMenu.PlayReverse();
        }
    }

    void GameModeSet( Scene_Main.GameMode _mode )
    {
        // The mode goes into temporary data, not the persistent player data.
        SaveLoad.GetTempData().gameMode = _mode;
    }

	public void ShowHelp()
	{
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        m_helpViewobj.GetComponent<uTweenPosition>().PlayForward();
		// Help and ranking both drive the same secondary menu tween, so each one slides it away
		// while open.
		m_MainMenu2.PlayForward();
	}
	public void CloseHelp()
	{
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        m_helpViewobj.GetComponent<uTweenPosition>().PlayReverse();
		m_MainMenu2.PlayReverse();
	}
    public void OpenLormeRioURL()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }

    public void OepnSNS()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        SocialConnector.Share("market://details?id=com.example.samuraisword"+"大人気アプリサムライソード、好評リリース中!");
    }

	public void SwitchLanguage()
	{
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");

        // Reloads the current scene and then localizes the UI 0.1 s later.
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel( Application.loadedLevelName );
        SingletonMonoBehaviour<DelayManager>.Instance.Delay(()=>{
            LocalizeUI.Localize();
        },0.1f);

	}

    public void InputNameViewOpenButton()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        InputName.Open(null);
        InputNameViewFlag=true;
    }

    public void InputNameViewOpen(UnityEngine.Events.UnityAction _act=null)
    {
        // The callback is passed on to the name-entry view; the flag then blocks title input until
        // InputNameViewClose clears it.
        InputName.Open(_act);
        InputNameViewFlag = true;
    }
    public void InputNameViewClose()
    {

        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        InputName.Close();
        InputNameViewFlag=false;
    }

    void RankingOpen()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        m_Ranking.PlayForward();
        m_MainMenu2.PlayForward();
    }
    
    public void RankingClose()
    {
        SingletonMonoBehaviour<AudioManager>.Instance.PlaySE("Select");
        m_Ranking.PlayReverse();
        m_MainMenu2.PlayReverse();
    }

    void OnDestroy()
    {
        // Saves whenever the scene unloads, including the reloads triggered by the handlers below.
        SaveLoad.Save();
    }

    public void AllAreaUnLock()
    {

        // Sets the last checkpoint to 7, which passes every threshold in SwordSelect's unlock
        // table, then reloads so unlock-dependent UI is rebuilt.
        SaveLoad.data.playerData.SetLastCheckPoint(7);
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel( Application.loadedLevelName );
    }
    public void AllAreaUnLockComp()
    {
        // Zeroes the first seven Ignorecount entries, then reloads the scene.
        for (int i = 0; i < 7; i++)
        {
            SaveLoad.data.playerData.Ignorecount[i]=0;
        }
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel( Application.loadedLevelName );
    }
    public void AddEndllesPoint()
    {
        // Sets the endless best score to 50000 and reloads.
        SaveLoad.data.playerData.EndlessBestScore = 50000;
        SingletonMonoBehaviour<FadeManager>.Instance.LoadLevel(Application.loadedLevelName);
    }


}
