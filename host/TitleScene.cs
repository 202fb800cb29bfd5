// The Scene_Title builder: what Unity's scene file holds (objects, components, serialized fields, button actions, placeholder assets).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using uTools;
using static Placeholders;

/// <summary>
/// Builds the title scene in code: persistent managers, the draggable title map, the menus, the
/// area and ranking lists, the sword select and the popups. Each part is wired into Scene_Title and
/// the other controllers through serialized field names and button listeners.
/// </summary>
public static class TitleScene
{
	// Snap stops of the sword list (SwordScroll.AnchorPos): sword i sits where its stop centres it.
	static readonly int[] SwordStops = { -667, -1867, -3045, -4289, -5461 };
	/// <summary>
	/// Area items are placed 291 apart, so item i sits at 138 + 291 * i.
	/// </summary>
	const float AreaStep = 291f;   // area button spacing (AreaScroll's stops are one button apart)
	/// <summary>
	/// 874 / 3 ≈ 291.33, which is used both as the scroll grid and as InfiniteScroll's item scale.
	/// </summary>
	const float AreaSnap = 874f / 3f;   // FixedScrollRect's grid: the stops' mean spacing (-575 .. -1449 in three steps)

	/// <summary>
	/// Caches the CSV's texts by key. It is filled once, on the first Texts call.
	/// </summary>
	static Dictionary<string, string[]> s_Texts;

	// The Japanese and English text of a key of Resources/TextAsset/LocalizeDataBase.csv.
	public static string[] Texts(string key)
	{
		// The file is read only once, and every later call uses the cache.
		if (s_Texts == null)
		{
			s_Texts = new Dictionary<string, string[]>();
			var reader = CSVReader.Open("TextAsset/LocalizeDataBase");
			reader.Read();
			foreach (var line in reader.GetLines())
			{
				var cols = line.Split(',');
				// Rows with fewer than three columns or an empty key are skipped. A repeated key
				// keeps its last row, and columns past the third are ignored.
				if (cols.Length >= 3 && cols[0].Length > 0) s_Texts[cols[0]] = new[] { cols[1], cols[2] };
			}
		}
		// A key missing from the CSV throws KeyNotFoundException.
		return s_Texts[key];
	}

	// A Text localized by a LocalizeUIText with the key's two texts.
	static Text Loc(string name, Transform parent, float x, float y, float w, float h, string key)
	{
		// The Text starts in Japanese (index 0). LocalizeUIText gets both texts to switch between.
		var t = Text(name, parent, x, y, w, h, Texts(key)[0]);
		Add<LocalizeUIText>(t.gameObject, "Text_JP", Texts(key)[0], "TEXT_EN", Texts(key)[1]);
		return t;
	}

	// A button with a localized label "<name>Label".
	static Button Btn(string name, Transform parent, float x, float y, float w, float h, string key, UnityAction onClick)
	{
		// The button is made without a label, so the Loc label added next becomes its first child.
		// The challenge buttons depend on this when they read GetChild(0).
		var b = Button(name, parent, x, y, w, h, onClick);
		Loc(name + "Label", b.transform, 0, 0, w, h, key);
		return b;
	}

	// Anchors rt at (ax, ay) of its parent and puts it at anchoredPosition p (the coordinates the tweens use).
	static RectTransform Anchor(RectTransform rt, float ax, float ay, Vector2 p)
	{
		// Setting anchorMin equal to anchorMax makes a point anchor, so anchoredPosition is a
		// plain offset from that point of the parent.
		rt.anchorMin = rt.anchorMax = new Vector2(ax, ay);
		rt.anchoredPosition = p;
		return rt;
	}

	// A stopped position tween (played by the scripts).
	static uTweenPosition Tween(Component c, Vector3 from, Vector3 to, float duration = 0.3f)
	{
		var tw = c.gameObject.AddComponent<uTweenPosition>();
		tw.from = from; tw.to = to; tw.duration = duration;
		// Disabled at build time, so nothing moves until a script enables the tween.
		tw.enabled = false;
		return tw;
	}

	// A see-through Image over a scroll view, so a drag anywhere on it reaches the ScrollRect.
	static void Clear(RectTransform rt)
	{
		// An alpha 0 Image still takes raycasts, which is what lets drags reach the ScrollRect.
		rt.gameObject.AddComponent<Image>().color = new Color(1, 1, 1, 0);
	}

	static GameObject Blocker(string name, Transform parent)
	{
		var img = Image(name, parent, 0, 0, Screen.width, Screen.height);
		// The full-screen 60% black image sits above the canvas content behind it and catches taps
		// meant for it.
		img.color = new Color(0, 0, 0, 0.6f);
		return img.gameObject;
	}

	public static void Build()
	{
		// Persistent managers first: FirstStartUp's first-boot data is in place before the others awake.
		Obj("FirstStartUp").AddComponent<FirstStartUp>();
		Managers();
		AudioManager();
		// The AdManager is kept so Scene_Title can receive it as adManager.
		var ad = AdManager();
		Obj("NiftyNetwork").AddComponent<NiftyNetwork>();
		Obj("FacebookLoader").AddComponent<Facebook.IOSFacebookLoader>();
		var es = EventSystem();
		// CheckHitUi is placed on the same object as the EventSystem.
		es.gameObject.AddComponent<CheckHitUi>();
		var title = Obj("Scene_Title").AddComponent<Scene_Title>();
		title.adManager = ad;

		// The title map: the camera is dragged along it (PlayerController in drag mode).
		var sections = Obj("SectionController").AddComponent<SectionController>();
		var rig = Obj("TitleCamera", null, new Vector3(0, 3, 0));
		// In drag mode the rig's z is limited to 0 to 60, the stretch of the title map.
		var player = Add<PlayerController>(rig, "m_SectionController", sections, "m_DragMode", true, "m_MinZ", 0f, "m_MaxZ", 60f);
		var cam = Obj("Main Camera", null, new Vector3(0, 3, 0));
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		// The camera follows the rig rather than being dragged directly.
		Add<CameraMove>(cam, "target", rig.transform);
		Set(sections, "m_TitleSection", TitleMap());

		var canvas = Canvas("TitleCanvas").transform;
		// The popup canvas uses sorting order 10, so it draws above TitleCanvas (0). AdManager's
		// canvas (500) draws above both.
		var popup = Canvas("PopupCanvas", 10).transform;

		// Main menu (slides up for sword select) holding MainMenu2 (slides left for help and ranking).
		var mainMenu = UI("MainMenu", canvas, 0, 0, Screen.width, Screen.height);
		var menu = UI("MainMenu2", mainMenu, 0, 0, Screen.width, Screen.height);
		var logo = Image("TitleLogo", menu, 0, 250, 600, 150, Sprite("TitleLogoJP", 600, 150));
		// The two logo sprites differ in width: 600 for Japanese, 640 for English.
		Add<LocalizeUIImage>(logo.gameObject, "Image_JP", logo.sprite, "Image_EN", Sprite("TitleLogoEN", 640, 150));
		Loc("PointLabel", menu, 290, 330, 200, 40, "Point");
		var points = Text("PointText", menu, 470, 330, 160, 40);
		points.gameObject.AddComponent<PossesionPointView>().enabled = false;   // counts only after SetValue
		var nameText = Text("PlayerNameText", menu, -300, 330, 240, 40);

		// The challenge button has no listener yet. UIMoveControll and LoadChallenge are added
		// once UIMoveControll exists.
		var challenge = Btn("ChallengeButton", menu, 0, 0, 320, 60, "Challenge", null);
		// Anchored to the bottom centre, Challenge sits 150 above the bottom edge and Endless 50.
		Anchor(challenge.GetComponent<RectTransform>(), 0.5f, 0, new Vector2(0, 150));
		var endless = Btn("EndlessButton", menu, 0, 0, 320, 60, "Endless", title.LoadEndless);
		Anchor(endless.GetComponent<RectTransform>(), 0.5f, 0, new Vector2(0, 50));
		var ranking = Btn("RankingMenuButton", menu, 520, 150, 220, 60, "Ranking", null);
		challenge.transition = ranking.transition = Selectable.Transition.None;   // UIMoveControll colours them
		var nameButton = Btn("NameButton", menu, -520, 330, 200, 50, "Name", title.InputNameViewOpenButton);
		// The name button's tween moves it down by 70, from y 330 to 260.
		var nameTween = Tween(nameButton, new Vector3(-520, 330, 0), new Vector3(-520, 260, 0), 0.2f);

		// Icons along the bottom (raised while a menu panel is open).
		var icons = new uTweenPosition[4];
		var help = Btn("HelpButton", menu, -600, -330, 120, 50, "Help", title.ShowHelp);
		var sound = Btn("SoundButton", menu, -470, -330, 120, 50, "Sound", null);
		var language = Btn("LanguageButton", menu, 470, -330, 120, 50, "Language", title.SwitchLanguage);
		var share = Btn("ShareButton", menu, 600, -330, 120, 50, "Share", title.OepnSNS);
		// OtherApps is not in the icon array, so it is never raised.
		Btn("OtherAppsButton", menu, -330, -330, 140, 50, "OtherApps", title.OpenLormeRioURL);
		Button[] iconButtons = { help, sound, language, share };
		for (int i = 0; i < 4; i++)
		{
			var p = iconButtons[i].transform.localPosition;
			// Each icon tween raises its button by 60 from its built position.
			icons[i] = Tween(iconButtons[i], p, p + new Vector3(0, 60, 0), 0.2f);
		}
		var soundOn = Image("SoundOnIcon", sound.transform, 0, 0, 40, 40);
		var soundOff = Image("SoundOffIcon", sound.transform, 0, 0, 40, 40);
		Text("SoundOnText", soundOn.transform, 0, 0, 40, 40, "ON");   // the icons' state in `show`
		Text("SoundOffText", soundOff.transform, 0, 0, 40, 40, "OFF");
		Add<SoundController>(sound.gameObject, "m_SoundOnImage", soundOn, "m_SoundOffImage", soundOff);
		// The listener is added after SoundController exists, so it can bind to that instance.
		sound.onClick.AddListener(sound.GetComponent<SoundController>().OnSoundButtonDown);

		// Debug buttons of Scene_Title (change the saved data and reload).
		Button("DebugUnlockButton", menu, 600, 290, 120, 36, title.AllAreaUnLock, "UNLOCK ALL");
		// These debug buttons use Button's own label, not localized text.
		Button("DebugCompleteButton", menu, 600, 250, 120, 36, title.AllAreaUnLockComp, "COMPLETE ALL");
		Button("DebugEndlessButton", menu, 600, 210, 120, 36, title.AddEndllesPoint, "ENDLESS 50000");

		// The challenge panel: new game / continue, or the area list.
		var areaPanel = Anchor(UI("AreaPanel", menu, 0, 0, Screen.width, 140), 0, 0, new Vector2(3000, 225));
		// The challenge buttons and the area view share the same panel.
		var challengeButtons = UI("ChallengeButtons", areaPanel, 0, 0, Screen.width, 140);
		var newGame = Btn("NewGameButton", challengeButtons, -200, 0, 300, 80, "NewGame", title.NewGameChallenge);
		var cont = Btn("ContinueButton", challengeButtons, 200, 0, 300, 80, "Continue", title.LoadGameChallenge);
		foreach (var b in new[] { newGame, cont })
		{
			// Child 0 is the label that Btn added through Loc.
			var label = b.transform.GetChild(0).gameObject;
			var custom = label.AddComponent<TransitionCustom>();
			custom.transitionState.targetGraphic = label.GetComponent<Text>();
			Add<TransitionControl>(b.gameObject, "m_Selectable", b, "m_Transition", new List<TransitionCustom> { custom });
		}
		Loc("EndlessBestLabel", challengeButtons, 480, 20, 200, 30, "EndlessBest");
		var endlessBest = Text("EndlessBestText", challengeButtons, 480, -20, 200, 30);
		var areaView = UI("AreaView", areaPanel, 0, 0, Screen.width, 140);
		// Here the view's x is 575 - 2 * 291.33 ≈ -7.67 and its width 4 * 291 = 1164, while the
		// content starts at x -575 and is 7 * 291 = 2037 wide.
		var areaScroll = UI("AreaScrollView", areaView, 575 - 2 * AreaSnap, 0, 4 * AreaStep, 140);   // x: the grid meets stop -575
		var areaContent = UI("AreaContent", areaScroll, -575, 0, 7 * AreaStep, 140);
		Clear(areaScroll);
		areaScroll.gameObject.AddComponent<Mask>();   // as in the scene: the list's items outside its view take no taps
		Add<FixedScrollRect>(areaScroll.gameObject, "m_Content", areaContent, "m_Vertical", false,
			"m_MovementType", ScrollRect.MovementType.Unrestricted);
		// m_InstantiateItemCount is 0, so only the seven buttons built below are the list.
		Add<InfiniteScroll>(areaContent.gameObject, "m_InstantiateItemCount", 0, "m_ItemScale", AreaSnap).direction = InfiniteScroll.Direction.HORIZONTAL;
		var areaLeft = Button("AreaLeftArrow", areaView, -630, 0, 60, 100, null, "<");
		var areaRight = Button("AreaRightArrow", areaView, 630, 0, 60, 100, null, ">");
		var areaScrollC = Add<AreaScroll>(areaContent.gameObject, "ArrowObj", new[] { areaLeft.gameObject, areaRight.gameObject });
		// Each lambda captures areaScrollC and calls Arrow with -1 for left or +1 for right.
		areaLeft.onClick.AddListener(() => areaScrollC.Arrow(-1));
		areaRight.onClick.AddListener(() => areaScrollC.Arrow(1));
		// The area list starts hidden, and ChallengeButtonsContoroller holds its reference.
		areaView.gameObject.SetActive(false);

		// The ranking list panel and the ranking view with RankingText.
		var rankPanel = Anchor(UI("RankingPanel", menu, 0, 0, Screen.width, 140), 0, 0, new Vector2(3000, 225));
		// The ranking view starts one screen width to the right, off screen.
		var rankingView = UI("RankingView", canvas, Screen.width, 0, Screen.width, Screen.height);
		var rankingText = Text("RankingText", rankingView, 0, 40, 900, 560);
		Btn("RankingCloseButton", rankingView, 0, -320, 240, 60, "Close", title.RankingClose);

		for (int i = 0; i < 7; i++)
		{
			// The seven area items are placed at x 138, 429, …, 1884 in the content.
			var area = Image("Area" + i, areaContent, 138 + AreaStep * i, 0, 260, 120);
			area.tag = "AreaButton";
			Loc("Area" + i + "Label", area.transform, 0, 20, 240, 40, "Area" + i);
			var lockMark = Loc("Area" + i + "Lock", area.transform, 0, -25, 240, 36, "Lock").gameObject;
			// The Lock and Complete labels share the same spot, y -25.
			var comp = Loc("Area" + i + "Complete", area.transform, 0, -25, 240, 36, "Complete").gameObject;
			Add<AreaButton>(area.gameObject, "m_AreaNum", i, "m_Image", area, "m_LockMark", lockMark, "m_CompleteMark", comp, "m_RankingText", rankingText);

			var rank = Image("Ranking" + i, rankPanel, -555 + 185 * i, 0, 170, 110);
			rank.tag = "RankingButton";
			Loc("Ranking" + i + "Label", rank.transform, 0, 20, 160, 40, "Area" + i);
			var rankLock = Loc("Ranking" + i + "Lock", rank.transform, 0, -25, 160, 36, "Lock").gameObject;
			// Ranking items get no complete mark, only the lock, and share the one RankingText.
			Add<AreaButton>(rank.gameObject, "m_AreaNum", i, "m_Image", rank, "m_LockMark", rankLock, "m_RankingText", rankingText);
			rank.gameObject.AddComponent<RankingButton>();
		}

		// Help view.
		var helpView = UI("HelpView", canvas, Screen.width, 0, Screen.width, Screen.height);
		// Help text is localized like the other labels, and the view starts off screen to the
		// right.
		Loc("HelpText", helpView, 0, 40, 900, 400, "HelpText");
		Btn("HelpCloseButton", helpView, 0, -320, 240, 60, "Close", title.CloseHelp);

		// Sword select view (parked below the screen by Scene_Title.Start).
		var katana = UI("KatanaSelectView", canvas, 0, 0, Screen.width, Screen.height);
		Loc("SwordSelectTitle", katana, 0, 320, 600, 50, "SwordSelect");
		var frame = UI("SwordNameFrame", katana, 0, -170, 800, 120).gameObject;
		var nameFrame = frame.AddComponent<SwordNameFrame>();
		var swordScrollView = UI("SwordScrollView", katana, 0, 100, Screen.width, 260);
		Clear(swordScrollView);
		// The content starts at stop 0 (-667), with sword i at x -SwordStops[i] inside it. Content
		// x plus item x comes to 0 at that sword's stop: at stop -1867, sword 1 sits at 1867 -
		// 1867 = 0.
		var content = UI("SwordContent", swordScrollView, SwordStops[0], 0, 200, 260);
		Add<ScrollRect>(swordScrollView.gameObject, "m_Content", content, "m_Vertical", false, "m_MovementType", ScrollRect.MovementType.Unrestricted);
		var swords = new Sword[5];
		for (int i = 0; i < 5; i++) swords[i] = SwordItem(i, content, -SwordStops[i], frame);
		var left = Button("SwordLeftButton", katana, -600, 100, 80, 120, null, "<");
		var right = Button("SwordRightButton", katana, 600, 100, 80, 120, null, ">");
		var swordScroll = Add<SwordScroll>(content.gameObject, "ArrowObj", new[] { left.gameObject, right.gameObject }, "SwordSc", swords);
		// Each lambda calls swordScroll.Arrow, -1 for left and +1 for right.
		left.onClick.AddListener(() => swordScroll.Arrow(-1));
		right.onClick.AddListener(() => swordScroll.Arrow(1));

		// The new-sword notice (SwordSelect opens it in Awake, so it is built before SwordSelect).
		var getNew = Obj("GetNewSword", popup).AddComponent<GetNewSword>();
		var newView = Blocker("GetNewSwordView", popup);
		Loc("GetNewSwordTitle", newView.transform, 0, 200, 400, 50, "NewSword");
		var newText = Text("GetNewSwordText", newView.transform, 0, 120, 900, 50);
		var newImage = Image("GetNewSwordImage", newView.transform, 0, 0, 600, 200);
		Btn("GetNewSwordOkButton", newView.transform, 0, -200, 200, 60, "OK", getNew.Close);
		// GetNewSword receives the same Sword array that SwordSelect gets as a list.
		Set(getNew, "m_View", newView, "m_MessageText", newText, "m_SwordImage", newImage, "m_Swords", swords);
		newView.SetActive(false);

		// SwordSelect gets a new List built from the array, not the array itself.
		var select = Add<SwordSelect>(content.gameObject, "GetSword", getNew, "m_Swords", new List<Sword>(swords));
		var list = new List<RectTransform>();
		foreach (var s in swords) list.Add(s.GetComponent<RectTransform>());
		// The five swords are the list's items; a huge item scale keeps them where they are (no wrapping).
		Add<InfiniteScroll>(content.gameObject, "m_InstantiateItemCount", 0, "m_ItemScale", 100000f, "m_itemList", list).direction = InfiniteScroll.Direction.HORIZONTAL;

		// The two name lines sit at y 30 and -10 in the frame, and PriceText and PurchaseText
		// share y 30.
		var nameTexts = new[] { Text("SwordNameText", frame.transform, 0, 30, 600, 40), Text("SwordNameText2", frame.transform, 0, -10, 600, 40) };
		var priceText = Text("PriceText", frame.transform, 0, 30, 700, 40);
		var purchaseText = Text("PurchaseText", frame.transform, 0, 30, 700, 40);
		var startButton = Btn("StartButton", katana, 450, -310, 260, 70, "Start", title.OnClickStartButton);
		Btn("ReturnButton", katana, -450, -310, 260, 70, "Return", title.OnClickReturnButton);
		Set(nameFrame, "m_PriceText", priceText, "m_PurchaseText", purchaseText, "StartButton", startButton,
			"m_SwordSelect", select, "m_NameText", nameTexts);
		// The purchase button is a child of PurchaseText, so it shows and hides with it.
		Btn("PurchaseButton", purchaseText.transform, 0, -50, 200, 50, "Purchase", nameFrame.Purchase);
		foreach (var s in swords)
		{
			// Each sword item has exactly one LockButton, added in SwordItem.
			var lockButton = s.GetComponentInChildren<LockButton>();
			var img = lockButton.GetComponent<Image>();
			// lockButton and img are declared inside the loop, so each lambda uses its own sword's
			// lock.
			lockButton.GetComponent<Button>().onClick.AddListener(() => { lockButton.SelectLock(); nameFrame.PushLock(img); });
		}

		// Name entry (in front of everything).
		var inputName = Obj("InputName", popup).AddComponent<InputNameController>();
		var nameView = Blocker("InputNameView", popup);
		Loc("NameTitleText", nameView.transform, 0, 120, 600, 50, "NameTitle");
		var inputImage = Image("NameInput", nameView.transform, 0, 30, 500, 70);
		var inputText = Text("NameInputText", inputImage.transform, 0, 0, 480, 60);
		var field = Add<InputField>(inputImage.gameObject, "m_TextComponent", inputText);
		// Names are limited to 12 characters.
		field.characterLimit = 12;
		Btn("NameOkButton", nameView.transform, 0, -90, 200, 60, "OK", title.InputNameViewClose);
		Set(inputName, "m_View", nameView, "m_InputField", field, "m_NameText", nameText);
		// The name entry starts hidden. The name button's listener opens it through Scene_Title.
		nameView.SetActive(false);

		var controller = Add<ChallengeButtonsContoroller>(areaPanel.gameObject, "m_ChallengeButtons", challengeButtons.gameObject,
			"m_AreaView", areaView.gameObject, "m_EndlessBestText", endlessBest);
		var move = Add<UIMoveControll>(menu.gameObject,
			"ChallengMove", Tween(challenge, new Vector3(0, 150, 0), new Vector3(0, 150, 0), 0.2f),
			"EndlessMove", Tween(endless, new Vector3(0, 50, 0), new Vector3(0, 50, 0), 0.2f),
			"AreaButton", Tween(areaPanel, new Vector3(3000, 225, 0), new Vector3(3000, 225, 0), 0.2f),
			"RankButton", Tween(rankPanel, new Vector3(3000, 225, 0), new Vector3(3000, 225, 0), 0.2f),
			"ChangeNameButton", nameTween, "ICon", icons, "Title", title,
			"ChallengIm", challenge.GetComponent<Image>(), "RankingIm", ranking.GetComponent<Image>());
		// UnityEvent runs listeners in the order they were added: the menu move first, then
		// LoadChallenge.
		challenge.onClick.AddListener(move.Button_Challeng);
		challenge.onClick.AddListener(title.LoadChallenge);
		ranking.onClick.AddListener(move.Button_Ranking);

		// Scene_Title takes the tweens for the four sliding views. The main menu slides up one
		// screen height, and the sword select slides up from one screen below.
		Set(title, "m_SoundImage", sound.GetComponent<Image>(), "m_Camera", player, "m_SectionController", sections, "m_Controller", controller,
			"m_KatanaSelectView", Tween(katana, new Vector3(0, -Screen.height, 0), Vector3.zero),
			"m_MainMenu", Tween(mainMenu, Vector3.zero, new Vector3(0, Screen.height, 0)),
			"m_MainMenu2", Tween(menu, Vector3.zero, new Vector3(-5000, 0, 0)),   // far enough to take the parked panels (x 3000) off screen too
			"m_Ranking", Tween(rankingView, new Vector3(Screen.width, 0, 0), Vector3.zero),
			"m_helpViewobj", helpView.gameObject, "InputName", inputName);
		// The help view's tween is not given to Scene_Title, which only gets the helpView object.
		Tween(helpView, new Vector3(Screen.width, 0, 0), Vector3.zero);
	}

	// A sword item of the list: picture, lock (SwordLock + LockButton), status bars, effect.
	static Sword SwordItem(int i, Transform content, float x, GameObject frame)
	{
		// The sword picture is 600 x 160 with its own Sword<i> sprite.
		var img = Image("Sword" + i, content, x, 0, 600, 160, Sprite("Sword" + i, 600, 160));
		var lockImg = Image("SwordLock" + i, img.transform, 0, 0, 140, 140);
		var shackle = Image("SwordShackle" + i, lockImg.transform, -30, 50, 40, 40);
		// The lock image is also a button, with its own image as the target graphic.
		lockImg.gameObject.AddComponent<Button>().targetGraphic = lockImg;
		lockImg.gameObject.AddComponent<LockButton>();
		Add<SwordLock>(lockImg.gameObject, "m_UnLockLeft", shackle.gameObject);
		var status = UI("SwordStatus" + i, img.transform, 0, -130, 346, 90);
		var bars = new GameObject[3];
		string[] barNames = { "PowerBar", "RangeBar", "GaugeBar" };
		// The three bars sit at y 30, 0 and -30 inside the status block.
		for (int k = 0; k < 3; k++) bars[k] = Image(barNames[k] + i, status, 0, 30 - 30 * k, 346, 20).gameObject;
		var effect = Obj("SwordEffect" + i, img.transform).AddComponent<ParticleSystem>();
		// Texts throws if the CSV lacks the Sword<i> or Release<i> key.
		var names = Texts("Sword" + i);
		var release = Texts("Release" + i);
		// Index 0 is Japanese and index 1 is English, as in Texts.
		return Add<Sword>(img.gameObject, "m_ID", i, "m_SwordName_jp", names[0], "m_SwordName_en", names[1],
			"m_releasetext_jp", release[0], "m_releasetext_en", release[1], "SwordEffect", effect,
			"m_SwordNameFrame", frame.GetComponent<SwordNameFrame>(), "StateBar", bars, "StateObj", status.gameObject);
	}

	// The title map prefab: ground, castle, bamboo and a signboard whose material is localized (LocalizeMaterial).
	static GameObject TitleMap()
	{
		var map = Engine.Prefab("TitleMap");
		Cube("Ground", map.transform, new Vector3(0, -0.5f, 40), new Vector3(20, 1, 120));
		Cube("Castle", map.transform, new Vector3(0, 6, 90), new Vector3(12, 12, 12));
		// The bamboo alternates x -4 and 4 at z 15, 27, 39 and 51.
		for (int i = 0; i < 4; i++) Cube("Bamboo" + i, map.transform, new Vector3(i % 2 == 0 ? -4 : 4, 2, 15 + 12 * i), new Vector3(0.3f, 4, 0.3f));
		var board = Cube("Signboard", map.transform, new Vector3(3, 1.5f, 10), new Vector3(2, 1, 0.2f));
		var mat = new Material(Shader.Find("Standard")) { name = "SignboardMaterial" };
		board.GetComponent<Renderer>().sharedMaterial = mat;
		var loc = map.AddComponent<LocalizeMaterial>();
		// LocalizeMaterial gets one entry pairing the signboard material with its Japanese and
		// English textures.
		loc.Inf.Add(new MatandTex { Ma = mat, Tx_jp = Texture("SignboardJP"), Tx_en = Texture("SignboardEN") });
		return map;
	}
}
