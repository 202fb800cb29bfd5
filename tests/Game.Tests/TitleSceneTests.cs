/*
 * Tests drive the title scene with simulated taps, pointer moves, key presses and waits, then
 * check the save data, panel positions, label texts and the SDK call log. Each test starts from
 * TestSupport.Launch, which gives a fresh save folder, or from LaunchNamed; OpenAreas and
 * OpenSwords reach the area list and sword select by a fixed tap sequence. Persistence is checked
 * by loading a scene, which makes the title save, and then calling Restart on the same folder.
 * Ranking tests seed the backend with AddRank before OpenRanking reads it back, and the theories
 * at the end each pin down one rule.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The title's menus and settings, area and sword select, and the title's ranking, through Scene_Title as the start builds it.
public class TitleSceneTests
{
	/// <summary>
	/// This is GameObject.Find, which only finds active objects, so a null result is how these
	/// tests assert that something is hidden or gone; Get, Pos and Label go through Program.Find
	/// instead.
	/// </summary>
	static GameObject Find(string name) { return GameObject.Find(name); }
	static T Get<T>(string name) where T : Component { return Program.Find(name).GetComponent<T>(); }
	static void Tap(string name) { Program.Tap(name); }
	static void Wait(float s) { Engine.Run(s); }
	/// <summary>
	/// The cast needs a RectTransform. anchoredPosition is what the panel slides move, so the
	/// asserted values are resting positions after a wait.
	/// </summary>
	static Vector2 Pos(string name) { return ((RectTransform)Program.Find(name).transform).anchoredPosition; }
	static string Label(string name) { return Get<Text>(name).text; }
	/// <summary>
	/// This is fetched on every use instead of being cached, because Restart clears SaveLoad's
	/// cached data and an old reference would then point at stale data.
	/// </summary>
	static SaveLoad.PlayerData Data { get { return SaveLoad.GetPlayerData(); } }

	// A launch whose player has a name already (so ChallengeButton opens the panel at once).
	static void LaunchNamed(int lastCheckPoint = 0)
	{
		TestSupport.Launch();
		// The name is set on the in-memory data after the title is already built, so a later
		// ChallengeButton tap finds a name and skips name entry.
		Data.PlayerName = "Taro";
		// The checkpoint decides the unlocks: area a is open when a <= lastCheckPoint, so the
		// default of 0 leaves only area 0 open.
		Data.SetLastCheckPoint(lastCheckPoint);
	}

	static void OpenAreas()
	{
		// The order matters. ChallengeButton opens the challenge panel and its ContinueButton then
		// shows the area list; each wait gives a slide time to finish before the next tap.
		Tap("ChallengeButton"); Wait(0.3f);
		Tap("ContinueButton"); Wait(0.3f);
	}

	static void OpenSwords()
	{
		Tap("ChallengeButton"); Wait(0.3f);
		// NewGameButton skips the area list and goes straight to sword select.
		Tap("NewGameButton"); Wait(0.5f);
	}

	// ---- first launch and saving, the menu panels, name entry, sound, language, help, sharing, debug buttons ----

	[Theory]
	[InlineData(SystemLanguage.Japanese, 0)]
	[InlineData(SystemLanguage.English, 1)]
	public void FirstLaunchSetsUpPlaysBgmAsksForAdsAndSavesOnLeaving(SystemLanguage language, int expected)
	{
		// The call log is static and outlives earlier tests, so it is cleared before Launch to
		// hold only this launch's calls.
		SdkLog.Calls.Clear();
		TestSupport.Launch("Scene_Title", language);
		// On a first launch the system language picks the saved language: Japanese gives 0 and
		// English gives 1.
		Assert.Equal(expected, Data.language);
		// The first boot grants 10000 points, and sword 0 is owned from the start.
		Assert.Equal(10000, Data.havePoints);
		Assert.True(SaveLoad.GetSwordPurchaseState(0));
		Assert.Equal("10000", Label("PointText"));
		var bgm = Find("AudioManager").GetComponents<AudioSource>()[0];
		Assert.Equal("TitleBGM_1", bgm.clip.name);
		Assert.True(bgm.isPlaying);
		// The banner and popup calls differ by language, while both native-ad requests are made in
		// either case.
		Assert.Contains(SdkLog.Calls, c => c.Contains(language == SystemLanguage.English ? "show (unit admob-ad-bottom-id)" : "show spot i-mobile-spot-banner-bottom-id"));
		Assert.Contains(SdkLog.Calls, c => c.Contains(language == SystemLanguage.English ? "Chartboost showInterstitial" : "show spot i-mobile-textpopup-id"));
		Assert.Contains(SdkLog.Calls, c => c.Contains("getNativeAdData spot i-mobile-native-id-0"));
		Assert.Contains(SdkLog.Calls, c => c.Contains("getNativeAdData spot i-mobile-native-id-1"));

		Data.PlayerName = "Saved";
		Engine.LoadScene("Scene_Title");   // the title is left (OnDestroy saves)
		TestSupport.Restart("Scene_Title", language);
		// Restart drops the cached data, so this value shows the name was written when the title
		// was left and then read back.
		Assert.Equal("Saved", Data.PlayerName);
		Assert.Equal(10000, Data.havePoints);   // no second first-boot grant
		TestSupport.AssertClean();
	}

	[Fact]
	public void QuittingTheStartSavesAsLeavingTheTitleDoes()
	{
		TestSupport.Launch();
		// The start program reads one command per line. Here it taps the sound button and quits,
		// and Main returns 0; the restart then shows that quitting saved the toggle.
		string file = Path.Combine(TestSupport.SaveFolder, "commands.txt");
		File.WriteAllText(file, "tap SoundButton\nquit\n");
		Assert.Equal(0, Program.Main(new[] { file }));
		TestSupport.Restart();
		Assert.False(Data.soundToggle);
	}

	[Fact]
	public void ChallengeAsksForANameFirstThenMenuPanelsFollowTheThreeStates()
	{
		TestSupport.Launch();
		// Without a name, the first ChallengeButton tap opens the name view instead of the panel.
		Tap("ChallengeButton");
		Assert.True(Find("InputNameView").activeSelf);
		Wait(0.3f);
		Get<InputField>("NameInput").text = "Taro";
		Tap("NameOkButton");
		Wait(0.5f);
		Assert.Equal("Taro", Data.PlayerName);
		Assert.Null(Find("InputNameView"));
		Assert.Equal(new Vector2(667, 225), Pos("AreaPanel"));   // the retried press opened the challenge panel
		// Each of the three menu states places the buttons differently: with the challenge panel
		// open, ChallengeButton sits at y 325; with the ranking open it sits at 425 and
		// EndlessButton at 325; with both closed it sits at 150.
		Assert.Equal(new Vector2(0, 325), Pos("ChallengeButton"));
		Assert.Equal(Color.yellow, Get<Image>("ChallengeButton").color);
		Assert.Equal(-270f, Find("HelpButton").transform.localPosition.y, 1);   // icons raised
		Assert.True(Find("NewGameButton").activeInHierarchy);

		Tap("RankingMenuButton");
		Tap("RankingMenuButton");   // within the 0.2 s cool-down: ignored
		Wait(0.5f);
		Assert.Equal(new Vector2(667, 225), Pos("RankingPanel"));
		// An x of 3000 is the off-screen spot for a closed panel, and 667 is the open spot.
		Assert.Equal(new Vector2(3000, 225), Pos("AreaPanel"));
		Assert.Equal(new Vector2(0, 425), Pos("ChallengeButton"));
		Assert.Equal(new Vector2(0, 325), Pos("EndlessButton"));
		Assert.Equal(Color.yellow, Get<Image>("RankingMenuButton").color);
		Assert.Equal(Color.white, Get<Image>("ChallengeButton").color);

		// Tapping the open menu's own button again closes it and returns to the closed state.
		Tap("RankingMenuButton");
		Wait(0.5f);
		Assert.Equal(new Vector2(3000, 225), Pos("RankingPanel"));
		Assert.Equal(new Vector2(0, 150), Pos("ChallengeButton"));
		// -330 is the lowered icon height, against -270 when a panel is open.
		Assert.Equal(-330f, Find("HelpButton").transform.localPosition.y, 1);
		TestSupport.AssertClean();
	}

	[Fact]
	public void LoadChallengeShowsTheChallengeButtonsAgainAfterTheAreaList()
	{
		LaunchNamed();
		OpenAreas();
		// The area list replaces the challenge buttons, so NewGameButton is inactive and Find
		// returns null.
		Assert.True(Find("Area0").activeInHierarchy);
		Assert.Null(Find("NewGameButton"));
		Tap("ChallengeButton"); Wait(0.3f);   // panel closes; LoadChallenge resets it
		Assert.True(Find("NewGameButton").activeInHierarchy);
		Assert.Null(Find("Area0"));
		TestSupport.AssertClean();
	}

	[Fact]
	public void NameEntrySavesOnlyANonEmptyNameAndBlocksAreaTapsWhileOpen()
	{
		LaunchNamed();
		OpenAreas();
		Tap("NameButton");
		// The name view opens already holding the current name.
		Assert.Equal("Taro", Get<InputField>("NameInput").text);
		Tap("Area0");   // typing: the area is not picked
		Assert.Equal(Scene_Main.GameMode.None, SaveLoad.GetTempData().gameMode);
		// An empty name closes the view but keeps the old name.
		Get<InputField>("NameInput").text = "";
		Tap("NameOkButton");
		Assert.Null(Find("InputNameView"));
		Assert.Equal("Taro", Data.PlayerName);

		Tap("NameButton");
		// Leading and trailing spaces are trimmed before the name is saved and shown.
		Get<InputField>("NameInput").text = "  Jiro ";
		Tap("NameOkButton");
		Assert.Equal("Jiro", Data.PlayerName);
		Assert.Equal("Jiro", Label("PlayerNameText"));
		Tap("Area0");   // closed again: taps reach the areas
		Assert.Equal(Scene_Main.GameMode.Challenge, SaveLoad.GetTempData().gameMode);
		TestSupport.AssertClean();
	}

	[Fact]
	public void SoundButtonFlipsTheSavedSettingIconsAndMuteAndItHoldsOnTheNextStart()
	{
		TestSupport.Launch();
		var audio = SingletonMonoBehaviour<AudioManager>.Instance;
		Assert.False(audio.isSilent);
		Assert.True(Find("SoundOnIcon").activeSelf);
		// One tap flips the saved toggle, mutes the audio and swaps the icons.
		Tap("SoundButton");
		Assert.False(Data.soundToggle);
		Assert.True(audio.isSilent);
		Assert.True(Find("SoundOffIcon").activeSelf);
		Assert.Null(Find("SoundOnIcon"));
		Engine.LoadScene("Scene_Title");
		// After the restart the title reads the saved toggle and mutes the BGM source again.
		TestSupport.Restart();
		Assert.True(SingletonMonoBehaviour<AudioManager>.Instance.isSilent);
		Assert.True(Find("AudioManager").GetComponents<AudioSource>()[0].mute);
		Assert.True(Find("SoundOffIcon").activeSelf);
		TestSupport.AssertClean();
	}

	[Fact]
	public void LanguageButtonReloadsTheTitleInTheOtherLanguageAndTheChoicePersists()
	{
		TestSupport.Launch();
		// An English launch shows the English label, logo and signboard texture.
		Assert.Equal("CHALLENGE", Label("ChallengeButtonLabel"));
		Assert.Equal("TitleLogoEN", Get<Image>("TitleLogo").sprite.name);
		Assert.Equal("SignboardEN", Get<Renderer>("Signboard").sharedMaterial.mainTexture.name);   // LocalizeMaterial on the map
		Tap("LanguageButton");
		// A second is long enough for the reload; the Single check below shows the reload leaves
		// exactly one title.
		Wait(1);
		Assert.Equal(0, Data.language);
		Assert.Equal("チャレンジ", Label("ChallengeButtonLabel"));
		Assert.Equal("ヘルプ", Label("HelpButtonLabel"));
		Assert.Equal("TitleLogoJP", Get<Image>("TitleLogo").sprite.name);
		Assert.Equal("SignboardJP", Get<Renderer>("Signboard").sharedMaterial.mainTexture.name);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<Scene_Title>());
		TestSupport.Restart();
		Assert.Equal(0, Data.language);
		Assert.Equal("チャレンジ", Label("ChallengeButtonLabel"));
		TestSupport.AssertClean();
	}

	[Fact]
	public void HelpOpensAndCloses()
	{
		TestSupport.Launch();
		Tap("HelpButton"); Wait(0.5f);
		Assert.Equal(Vector2.zero, Pos("HelpView"));
		// Opening help slides HelpView to zero and pushes MainMenu2 to x -5000; closing moves
		// HelpView off to x 1334 and brings the menu back.
		Assert.Equal(-5000f, Pos("MainMenu2").x);
		Tap("HelpCloseButton"); Wait(0.5f);
		Assert.Equal(1334f, Pos("HelpView").x);
		Assert.Equal(Vector2.zero, Pos("MainMenu2"));
		TestSupport.AssertClean();
	}

	[Fact]
	public void OtherAppsShareAndTheBackKeyReachTheirStandIns()
	{
		TestSupport.Launch();
		SdkLog.Calls.Clear();
		Assert.Contains("Application.OpenURL: https://play.google.com/store/apps/dev?id=", TestSupport.Output(() => Tap("OtherAppsButton")));
		Tap("ShareButton");
		Assert.Contains(SdkLog.Calls, c => c.Contains("SocialConnector.Share"));
		Assert.Contains("show480AD", TestSupport.Output(() => { Engine.PressKey(KeyCode.Escape); Engine.Step(); }));
		TestSupport.AssertClean();
	}

	[Fact]
	public void DebugButtonsChangeTheSaveAndTheReloadedTitleShowsIt()
	{
		LaunchNamed();
		// Each debug button reloads the title, which is why every tap is followed by a one-second
		// wait; Complete sets every ignore count to zero.
		Tap("DebugCompleteButton"); Wait(1);
		Assert.All(Data.Ignorecount, c => Assert.Equal(0, c));
		Tap("DebugEndlessButton"); Wait(1);
		Assert.Equal(50000, Data.EndlessBestScore);
		Assert.Equal("50000", Label("EndlessBestText"));
		Assert.NotNull(Find("Ranking6Lock"));
		// Unlock sets checkpoint 7, which opens every area and ranking and grants swords 1 to 4,
		// so four notices queue and each one needs its own OK.
		Tap("DebugUnlockButton"); Wait(1);
		Assert.Equal(7, Data.lastCheckPoint);
		Assert.Null(Find("Ranking6Lock"));
		for (int i = 0; i < 4; i++) { Assert.NotNull(Find("GetNewSwordView")); Tap("GetNewSwordOkButton"); }
		Assert.Null(Find("GetNewSwordView"));
		OpenAreas();
		Assert.Null(Find("Area3Lock"));
		Assert.NotNull(Find("Area3Complete"));
		TestSupport.AssertClean();
	}

	// ---- new game, continue and Endless: area select, sword select, purchase and the start of play ----

	[Fact]
	public void NewGameStartsAreaZeroAndEndlessPicksEndless()
	{
		LaunchNamed(3);
		Data.SetAreaNum = 2;   // an earlier pick
		OpenSwords();
		Assert.Equal(Scene_Main.GameMode.Challenge, SaveLoad.GetTempData().gameMode);
		// NewGame overrides the earlier pick with area 0 and a start that is not from a
		// checkpoint.
		Assert.Equal(0, Data.SetAreaNum);
		Assert.False(SaveLoad.GetTempData().isCheckPointStart);
		// Sword select slides in to zero while the main menu moves up to y 750, and ReturnButton
		// reverses both.
		Assert.Equal(Vector2.zero, Pos("KatanaSelectView"));
		Assert.Equal(new Vector2(0, 750), Pos("MainMenu"));
		Tap("ReturnButton"); Wait(0.5f);
		Assert.Equal(new Vector2(0, -750), Pos("KatanaSelectView"));
		Assert.Equal(Vector2.zero, Pos("MainMenu"));
		// Endless also opens sword select, but it sets the Endless mode.
		Tap("EndlessButton"); Wait(0.5f);
		Assert.Equal(Scene_Main.GameMode.Endless, SaveLoad.GetTempData().gameMode);
		Assert.Equal(Vector2.zero, Pos("KatanaSelectView"));
		TestSupport.AssertClean();
	}

	[Fact]
	public void ContinueShowsTheAreasAndOnlyAnUnlockedTapPicksIt()
	{
		LaunchNamed(1);
		OpenAreas();
		// With checkpoint 1, area 1 is open and area 2 is locked.
		Assert.NotNull(Find("Area2Lock"));
		Assert.Null(Find("Area1Lock"));
		Assert.Equal("AreaButton", Find("Area1").tag);
		var area2 = Get<AreaButton>("Area2");
		Engine.PointerDown(Program.ScreenPoint(area2.gameObject)); Engine.Step();
		// The release on a locked area must not pick a mode; the short wait lets the press state
		// clear.
		Assert.True(area2.isPressed);   // a locked one only shows the press
		Engine.PointerUp(); Wait(0.2f);
		Assert.False(area2.isPressed);
		Assert.Equal(Scene_Main.GameMode.None, SaveLoad.GetTempData().gameMode);

		// Tapping an open area picks it as a checkpoint start in Challenge mode and slides in
		// sword select.
		Tap("Area1"); Wait(0.5f);
		Assert.Equal(1, Data.SetAreaNum);
		Assert.True(SaveLoad.GetTempData().isCheckPointStart);
		Assert.Equal(Scene_Main.GameMode.Challenge, SaveLoad.GetTempData().gameMode);
		Assert.Equal(Vector2.zero, Pos("KatanaSelectView"));
		TestSupport.AssertClean();
	}

	[Fact]
	public void ARefusedTapOnALockedAreaLeavesTheNextRankingTapARankingTap()
	{
		LaunchNamed();
		OpenAreas();
		Tap("Area2"); Wait(0.3f);
		// Ranking buttons count areas from 1, so Ranking0 shows AREA 1; a locked-area tap that was
		// refused does not swallow this tap.
		Assert.StartsWith("AREA 1 RANKING", OpenRanking(0));
		Assert.Equal(Scene_Main.GameMode.None, SaveLoad.GetTempData().gameMode);
	}

	[Fact]
	public void SwordSelectSetsUpTheFiveSwordsAndTheCentredOneFillsTheFrame()
	{
		LaunchNamed();
		OpenSwords();
		// The five swords carry ids 0 to 4 in list order.
		for (int i = 0; i < 5; i++) Assert.Equal(i, Get<Sword>("Sword" + i).id);
		Assert.Equal("Kiku-ichimonji", Get<Sword>("Sword1").swordName);
		Assert.Equal("Sword2", Get<Sword>("Sword2").swordSprite.name);
		Assert.Equal("【Nameless Blade】", Label("SwordNameText"));
		Assert.True(Get<Button>("StartButton").interactable);
		Assert.Null(Find("SwordLock0"));   // owned: no lock
		// At the first stop there is no left arrow.
		Assert.Null(Find("SwordLeftButton"));

		Tap("SwordRightButton"); Wait(1);
		// One right step moves the content to -1867. Sword 1 is not owned, so its unlock condition
		// is shown and Start is disabled.
		Assert.Equal(-1867f, Find("SwordContent").transform.localPosition.x);
		Assert.Equal("Clear AREA 2 to unlock", Label("PriceText"));
		Assert.False(Get<Button>("StartButton").interactable);
		Assert.NotNull(Find("SwordLock1"));
		// The expected bar x is 346 × (0.6 − 1) = −138.4.
		Assert.Equal(346f * (6f / 10f - 1f), Find("RangeBar1").transform.localPosition.x, 1);   // stat bars animated
		TestSupport.AssertClean();
	}

	[Fact]
	public void PurchaseUnlocksTheCentredSword()
	{
		LaunchNamed();
		OpenSwords();
		Tap("SwordRightButton"); Wait(0.5f);
		// Tapping the lock opens the purchase view. Buying sets the owned state at once, and the
		// two-second wait lets the lock and the name refresh.
		Tap("SwordLock1");
		Assert.NotNull(Find("PurchaseText"));
		Tap("PurchaseButton");
		Assert.True(SaveLoad.GetSwordPurchaseState(1));
		Wait(2);
		Assert.Null(Find("SwordLock1"));
		Assert.Equal("【Kiku-ichimonji】", Label("SwordNameText"));
		TestSupport.AssertClean();
	}

	[Fact]
	public void NewlyQualifyingSwordsAreGrantedOnceWithTheNotice()
	{
		TestSupport.Launch();
		// Checkpoint 2 qualifies sword 1 but not sword 2, which needs checkpoint 4; the grant
		// happens when the title is loaded again.
		Data.SetLastCheckPoint(2);
		Engine.LoadScene("Scene_Title");
		Engine.Step();
		Assert.True(SaveLoad.GetSwordPurchaseState(1));
		Assert.False(SaveLoad.GetSwordPurchaseState(2));
		Assert.Equal("You got a new sword: Kiku-ichimonji!", Label("GetNewSwordText"));
		Tap("GetNewSwordOkButton");
		Assert.Null(Find("GetNewSwordView"));
		Engine.LoadScene("Scene_Title");   // leaving the title saves
		TestSupport.Restart();
		// After the save and restart no notice appears, so the grant is shown only once.
		Assert.Null(Find("GetNewSwordView"));
		TestSupport.AssertClean();
	}

	[Fact]
	public void StartFadesWaitsForTheNativeAdAndLoadsMainWithTheChoiceSaved()
	{
		LaunchNamed(1);
		// Owning sword 1 outright keeps StartButton enabled after the step right.
		Data.haveSwords[1] = 1;
		OpenAreas();
		Tap("Area1"); Wait(0.5f);
		Tap("SwordRightButton"); Wait(0.5f);
		SdkLog.Calls.Clear();
		Tap("StartButton");
		Wait(1.3f);
		// After 1.3 s the scene is still the title because the fade waits for the native ad; two
		// more seconds reach the main scene.
		Assert.Equal("Scene_Title", Application.loadedLevelName);   // the native ad holds the fade
		Assert.Contains(SdkLog.Calls, c => c.Contains("NativeAd0 LoadStart"));
		Wait(2);
		Assert.Equal("Scene_Main", Application.loadedLevelName);
		Assert.Equal(Scene_Main.GameMode.Challenge, SaveLoad.GetTempData().gameMode);
		Assert.Equal(1, Data.SetAreaNum);
		// The restart shows that the area, the sword and the name were all saved before the main
		// scene loaded.
		TestSupport.Restart();
		Assert.Equal(1, Data.SetAreaNum);
		Assert.Equal(1, Data.selectedSword);
		Assert.Equal("Taro", Data.PlayerName);
	}

	// ---- the title's ranking ----

	static void AddRank(int area, string id, string name, int score)
	{
		var o = new NCMB.NCMBObject("StageRanking_" + area);
		// These are the fields the ranking view reads; the table name carries the area number, so
		// records only reach their own area's list.
		o["userId"] = id; o["userName"] = name; o["score"] = score; o["sword"] = 0; o["time"] = DateTime.UtcNow;
		o.SaveAsync();
	}

	static string OpenRanking(int area)
	{
		Tap("RankingMenuButton"); Wait(0.3f);
		Tap("Ranking" + area); Wait(0.5f);
		// RankingView at zero shows the view has slid in before its text is read.
		Assert.Equal(Vector2.zero, Pos("RankingView"));
		return Label("RankingText");
	}

	[Fact]
	public void RankingButtonListsTheAreasRankingWithTheOwnRank()
	{
		TestSupport.Launch();
		AddRank(0, "a", "Aoi", 100);
		AddRank(0, "b", "Ben", 300);
		AddRank(0, SingletonCustom<NiftyNetwork>.Instance.userId, "Me", 200);
		AddRank(0, "z", "Zero", 0);
		AddRank(1, "c", "Other", 999);
		// The zero score is left out, the area 1 record is ignored, and the own entry ranks second
		// of the three listed. Carriage returns are stripped so line endings do not matter.
		Assert.Equal("AREA 1 RANKING\n1. Ben 300\n2. Me 200\n3. Aoi 100\nYOUR RANK: 2", OpenRanking(0).Replace("\r", ""));
		Tap("RankingCloseButton"); Wait(0.5f);
		Assert.Equal(1334f, Pos("RankingView").x);
		TestSupport.AssertClean();
	}

	[Fact]
	public void ARankingRequestWhileOneRunsIsIgnoredAndOneWithoutAnswerFailsAfterTenSeconds()
	{
		TestSupport.Launch();
		// Offline, the store never answers, so the view stays on Loading.
		NCMB.NCMBStore.Offline = true;
		Assert.Equal("Loading...", OpenRanking(0));
		Tap("RankingCloseButton"); Wait(0.5f);
		NCMB.NCMBStore.Offline = false;
		AddRank(0, "a", "Aoi", 100);
		Tap("Ranking0"); Wait(1);   // the first request still runs: this one is ignored
		Assert.Equal("Loading...", Label("RankingText"));
		// Counting from the first request's tap: 0.5 + 0.5 + 1 + 7.5 = 9.5 s, which is still
		// loading; adding 0.6 gives 10.1 s, past the ten-second limit.
		Wait(7.5f);
		Assert.Equal("Loading...", Label("RankingText"));
		Wait(0.6f);   // 10 s after the first request
		Assert.Equal("Could not get the ranking", Label("RankingText"));
		Tap("RankingCloseButton"); Wait(0.5f);
		Tap("Ranking0"); Wait(0.5f);
		// Once the failed request has ended, a new request goes through.
		Assert.Contains("1. Aoi 100", Label("RankingText"));
		TestSupport.AssertClean();
	}

	[Theory]
	[InlineData(301, 1)]
	[InlineData(100, 3)]   // a tie goes to the earlier score
	[InlineData(0, 3)]   // a zero score is not listed: after everyone
	[InlineData(-1, 3)]   // no score sent: after everyone
	public void RankingOrderAndOwnRank(int score, int rank)
	{
		TestSupport.Launch();
		AddRank(0, "a", "Aoi", 100);
		AddRank(0, "b", "Ben", 300);
		// A score of -1 stands for no record sent at all.
		if (score >= 0) AddRank(0, SingletonCustom<NiftyNetwork>.Instance.userId, "Me", score);
		string text = OpenRanking(0);
		// Only a score of 301 pushes Ben down to second place.
		Assert.Contains(score == 301 ? "2. Ben 300" : "1. Ben 300", text);
		Assert.EndsWith("YOUR RANK: " + rank, text);
	}

	// ---- rules ----

	[Theory]
	[InlineData("Taro", true)]
	[InlineData(" a ", true)]
	[InlineData("", false)]
	[InlineData("   ", false)]
	[InlineData(null, false)]
	public void NameCheck(string name, bool valid)
	{
		// Null, empty and all-space names are rejected, while a name with surrounding spaces is
		// accepted.
		Assert.Equal(valid, InputNameController.IsValidName(name));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheTitleSilencesExactlyWhenTheSoundIsOff(bool on)
	{
		TestSupport.Launch();
		Data.soundToggle = on;
		var audio = SingletonMonoBehaviour<AudioManager>.Instance;
		audio.ToggleSilent(on);   // the wrong state: the title's start must mend it
		Engine.LoadScene("Scene_Title");
		Get<SoundController>("SoundButton").enabled = false;   // Scene_Title.Start alone (Unity runs Starts in no set order)
		Engine.Step();
		Assert.Equal(!on, audio.isSilent);
	}

	[Fact]
	public void LanguageFlipTogglesZeroAndOneAndRelabelsEveryText()
	{
		TestSupport.Launch();
		// The launch was in English (1), so the first flip gives Japanese (0) and the second flip
		// gives English again.
		LocalizeUI.Localize();
		Assert.Equal(0, Data.language);
		Assert.Equal("チャレンジ", Label("ChallengeButtonLabel"));
		Assert.Equal("TitleLogoJP", Get<Image>("TitleLogo").sprite.name);
		LocalizeUI.Localize();
		Assert.Equal(1, Data.language);
		Assert.Equal("CHALLENGE", Label("ChallengeButtonLabel"));
	}

	[Theory]
	[InlineData(0, new[] { 0 })]
	[InlineData(2, new[] { 0, 1 })]
	[InlineData(4, new[] { 0, 1, 2 })]
	[InlineData(6, new[] { 0, 1, 2, 3 })]
	[InlineData(7, new[] { 0, 1, 2, 3, 4 })]
	public void UnlockThresholdsForAreasAndSwords(int lastCheckPoint, int[] swords)
	{
		TestSupport.Launch();
		Data.SetLastCheckPoint(lastCheckPoint);
		Engine.LoadScene("Scene_Title");
		Engine.Step();
		// Area a is open exactly when a <= lastCheckPoint. Swords follow the thresholds in the
		// data: 0 always, 1 from 2, 2 from 4, 3 from 6 and 4 from 7.
		for (int a = 0; a < 7; a++) Assert.Equal(a <= lastCheckPoint, Get<AreaButton>("Ranking" + a).IsUnRock);
		for (int s = 0; s < 5; s++) Assert.Equal(swords.Contains(s), SaveLoad.GetSwordPurchaseState(s));
	}

	[Theory]
	[InlineData(10, 10, true)]
	[InlineData(0, 29, true)]
	[InlineData(0, 31, false)]
	[InlineData(20, 15, false)]
	public void TapVersusDrag(float dx, float dy, bool picked)
	{
		LaunchNamed();
		OpenAreas();
		var camera = Find("TitleCamera").transform;
		Vector2 p = Program.ScreenPoint(Find("Area0"));
		// The cases are chosen so that (10,10) and (0,29) stay a tap while (0,31) and (20,15)
		// become a drag. The vertical move scrolls the camera by 0.05 per pixel, so dy 29 gives z
		// 1.45.
		Engine.PointerDown(p); Engine.Step();
		Engine.PointerMove(p + new Vector2(dx, -dy)); Engine.Step();
		Assert.Equal(dy * 0.05f, camera.position.z, 3);   // the drag scrolls the title camera
		Engine.PointerMove(p); Engine.Step();   // back at the start: a press that moved too far stays a drag
		Engine.PointerUp(); Engine.Step();
		Assert.Equal(picked, SaveLoad.GetTempData().gameMode == Scene_Main.GameMode.Challenge);
	}

	[Theory]
	[InlineData(-1300, -1867)]
	[InlineData(-700, -667)]
	[InlineData(-3700, -4289)]
	[InlineData(-9000, -5461)]
	public void SwordListSnapsToTheNearestStop(float from, float to)
	{
		LaunchNamed();
		OpenSwords();
		var content = Find("SwordContent").transform;
		// The content is placed by hand, and the tap's release sets off the snap. For example,
		// -1300 lies 567 from -1867 but 633 from -667, so it goes to -1867; -9000 ends at the last
		// stop, -5461.
		content.localPosition = new Vector3(from, 0, 0);
		Program.Tap(new Vector2(667, 700));
		Wait(0.5f);
		Assert.Equal(to, content.localPosition.x);
	}

	[Theory]
	[InlineData(-700, -575)]
	[InlineData(-1000, -866)]
	[InlineData(-1300, -1158)]
	[InlineData(-2000, -1449)]
	public void AreaListSnapsToTheNearestStop(float from, float to)
	{
		LaunchNamed();
		OpenAreas();
		var content = Find("AreaContent").transform;
		// The stops lie about 291 apart. For example, -1000 is 134 from -866 but 158 from -1158,
		// and -2000 ends at the last stop, -1449.
		content.localPosition = new Vector3(from, 0, 0);
		Program.Tap(new Vector2(667, 700));
		Wait(0.5f);
		Assert.InRange(content.localPosition.x, to - 0.5f, to + 0.5f);
	}

	[Fact]
	public void ArrowsMoveTheListsOneStop()
	{
		LaunchNamed(6);
		OpenAreas();
		// Checkpoint 6 opens the areas, and one right tap moves the list to the second stop, near
		// -866.
		Tap("AreaRightArrow"); Wait(0.5f);
		Assert.InRange(Find("AreaContent").transform.localPosition.x, -866.5f, -865.5f);
		Assert.Equal(Scene_Main.GameMode.None, SaveLoad.GetTempData().gameMode);   // the area behind the arrow lies outside the list's view
		Tap("AreaLeftArrow"); Wait(0.5f);
		Assert.Null(Find("AreaLeftArrow"));   // hidden at the first stop
		TestSupport.AssertClean();
	}
}
