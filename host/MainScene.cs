// The Scene_Main builder: the main scene's objects, components, serialized fields, button actions and placeholder assets.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Placeholders;
using Object = UnityEngine.Object;

/// <summary>
/// Builds the main scene in code. Each object is created, given its components, and has its
/// serialized fields filled by name through Add and Set. The references are handed to Scene_Main in
/// a single Set at the end of Build.
/// </summary>
public static class MainScene
{
	/// <summary>
	/// Sets the length of one section along z, in world units. Each area's ground is 240 + 60 = 300
	/// long and centred at z 140, so it spans z -10 to 290. The lantern rows stop before z 240, the
	/// castle sits at z 280, and SectionController receives the value as m_SectionLength.
	/// </summary>
	public const float SectionLength = 240f;

	/// <summary>
	/// Some steps must come in order. SectionController exists before PlayerController is given it.
	/// Areas runs inside the Set on sections, before ShederTime reads s_WaterMaterial. Every object
	/// passed to Scene_Main is built before the final Set.
	/// </summary>
	public static void Build()
	{
		// Creates the persistent managers before any object of this scene.
		Survivors();

		var main = Obj("Scene_Main");
		// The Scene_Main component is created now because its methods (Pause, Resume, ResetScene,
		// LoadTitle, NextArea, Restart) are bound as button listeners further down. Its own fields
		// are filled last.
		var scene = main.AddComponent<Scene_Main>();

		// Camera behind and above the player, looking forward and a little down; CameraMove keeps it on CameraPoint.
		var camGo = Obj("Main Camera", null, new Vector3(0, 3, -7));
		// The offset (0, 3, -7) matches CameraPoint's offset from the player, which sits at the
		// origin, so the camera starts on its target.
		camGo.tag = "MainCamera";
		camGo.transform.rotation = Quaternion.Euler(15, 0, 0);
		camGo.AddComponent<Camera>();
		camGo.AddComponent<AudioListener>();

		// Player: a trigger with a kinematic body, its cutting ranges in front and behind.
		var player = Obj("Player");
		player.tag = "Player";
		var playerBox = player.AddComponent<BoxCollider>();
		// Trigger contacts need a Rigidbody on at least one side, which the body added below
		// supplies.
		playerBox.isTrigger = true;
		// A centre at y 1 with height 2 makes the box span y 0 to 2, standing on the ground plane.
		playerBox.center = new Vector3(0, 1, 0);
		playerBox.size = new Vector3(1, 2, 1);
		var body = player.AddComponent<Rigidbody>();
		// A kinematic body without gravity is not pushed by gravity or collisions. It only takes
		// part in trigger contacts.
		body.isKinematic = true;
		body.useGravity = false;
		var sections = Obj("SectionController").AddComponent<SectionController>();
		var pc = Add<PlayerController>(player, "m_SectionController", sections, "m_Speed", 8f);
		player.AddComponent<Pauser>();
		// CameraPoint is a child of the player, so the camera target moves with the player.
		var camPoint = Obj("CameraPoint", player.transform, new Vector3(0, 3, -7));
		Add<CameraMove>(camGo, "target", camPoint.transform);
		// The ranges below are placed in the player's local space.
		var range = Obj("CutRange", player.transform, new Vector3(0, 0, 1));
		var front = Obj("CutRangeFront", range.transform);
		var back = Obj("CutRangeBack", player.transform, new Vector3(0, 0, -3));
		// CutRange sits at z 1 and CutRangeFront adds no offset, so the front box centre is at z 1
		// + 4 = 5. That box spans z 1 to 9, x -5 to 5 and y -2 to 4 around the player.
		var frontBox = Trigger(front, new Vector3(0, 1, 4), new Vector3(10, 6, 8));
		// The back box is centred at z -3, one unit deep, so it spans z -3.5 to -2.5 behind the
		// player. It has the same width and height as the front box.
		Trigger(back, new Vector3(0, 1, 0), new Vector3(10, 6, 1));
		// The two CheckCollider components differ only in m_CheckIn: true in front, false behind.
		Add<CheckCollider>(front, "m_CheckIn", true);
		Add<CheckCollider>(back, "m_CheckIn", false);
		// CutRange is given the front box only. The back box is reached only through its own
		// CheckCollider.
		var cutRange = Add<CutRange>(range, "m_FrontRange", frontBox);

		// Sections: one prefab per area, the Endless checkpoint.
		var kinds = Kinds();
		var checkPoint = Engine.Prefab("CheckPoint");
		// The checkpoint prefab's trigger is a thin wall, 30 wide and 20 high, centred on its
		// origin.
		Trigger(checkPoint, Vector3.zero, new Vector3(30, 20, 1));
		checkPoint.AddComponent<CheckPoint>();
		// SectionController receives the areas as one array, in Layout's row order.
		Set(sections, "m_AreaSections", Areas(kinds), "m_CheckPointPrefab", checkPoint, "m_SectionLength", SectionLength);

		// The castle at the end of the road, darkened and burning through CastleEffect on Scene_Main.
		var castle = Cube("Castle", null, new Vector3(0, 5, SectionLength + 40), new Vector3(20, 10, 10));
		// The castle keeps its mesh but has no collider, so nothing collides with it or triggers
		// on it.
		Object.DestroyImmediate(castle.GetComponent<Collider>());
		var dark = Obj("CastleDark", castle.transform);
		dark.AddComponent<ParticleSystem>();
		// Both particle objects start inactive. CastleEffect receives both references.
		dark.SetActive(false);
		var fire = Obj("CastleFire", castle.transform);
		fire.AddComponent<ParticleSystem>();
		fire.SetActive(false);
		Add<CastleEffect>(main, "m_FireObject", fire, "m_DarkObject", dark);

		// UI
		EventSystem();
		var canvas = Canvas("Canvas").transform;
		// The score popup layer covers the whole canvas around its centre. ScorePopupManager
		// parents the popups to it.
		var popupLayer = UI("ScorePopupLayer", canvas, 0, 0, Screen.width, Screen.height);
		// Positions are offsets from the canvas centre, and the HUD row sits at y 340.
		var timeText = Text("TimeText", canvas, -560, 340, 160, 50, "0");
		var scoreText = Text("ScoreText", canvas, 0, 340, 300, 50, "0");
		var comboText = Text("ComboText", canvas, 420, 340, 160, 50, "0");
		Button("PauseButton", canvas, 610, 320, 90, 90, scene.Pause);
		// The skill banner is one screen wide and centred at x -Screen.width, so it spans -1.5 to
		// -0.5 screen widths, fully off screen to the left. It takes no raycasts, so it never
		// blocks a tap.
		var skill = Image("SkillEffect", canvas, -Screen.width, 0, Screen.width, 200);
		skill.raycastTarget = false;
		skill.gameObject.AddComponent<SkillEffectMove>();
		// The button is made without a listener because OnClickDeathblow needs the
		// DeathblowController instance. That instance is added to this same object afterwards.
		var deathButton = Button("DeathblowButton", canvas, 570, -290, 140, 140);
		// The filled gauge covers the whole button. Its raycastTarget is off so taps still reach
		// the button.
		var gauge = Image("DeathblowGauge", deathButton.transform, 0, 0, 140, 140);
		gauge.type = UnityEngine.UI.Image.Type.Filled;
		gauge.raycastTarget = false;
		var death = Add<DeathblowController>(deathButton.gameObject, "m_Gauge", gauge, "m_Button", deathButton, "m_SkillEffect", skill.GetComponent<SkillEffectMove>());
		deathButton.onClick.AddListener(death.OnClickDeathblow);

		var pauseWin = Image("PauseWindow", canvas, 0, 0, Screen.width, Screen.height);
		Loc(Text("PauseLabel", pauseWin.transform, 0, 220, 300, 60, "PAUSE"), "ポーズ");
		Loc(Button("ResumeButton", pauseWin.transform, 0, 100, 300, 80, scene.Resume, "RESUME"), "再開");
		Loc(Button("PauseRetryButton", pauseWin.transform, 0, 0, 300, 80, scene.ResetScene, "RETRY"), "やりなおす");
		Loc(Button("PauseTitleButton", pauseWin.transform, 0, -100, 300, 80, scene.LoadTitle, "TITLE"), "タイトルへ");
		// PauseWindow is added after its buttons exist. The window is then deactivated, and its
		// children with it.
		var pauseWindow = pauseWin.gameObject.AddComponent<PauseWindow>();
		pauseWin.gameObject.SetActive(false);

		var resultWin = Image("ResultWindow", canvas, 0, 0, Screen.width, Screen.height);
		var resultScore = Text("ResultScoreText", resultWin.transform, 0, 180, 400, 80, "0");
		// The count-up starts disabled, and ResultController holds the reference.
		var countUp = resultScore.gameObject.AddComponent<ResultCountUp>();
		countUp.enabled = false;
		Loc(Text("ResultPointLabel", resultWin.transform, -150, 90, 200, 50, "POINTS"), "所持ポイント");
		var pointText = Text("ResultPointText", resultWin.transform, 50, 90, 200, 50, "0");
		var newRecord = Image("NewRecord", resultWin.transform, 300, 180, 160, 80);
		Loc(Text("NewRecordLabel", newRecord.transform, 0, 0, 160, 80, "NEW RECORD"), "新記録");
		var pointPop = UI("PointPopUp", resultWin.transform, 300, 90, 200, 50);
		var pointPopText = Text("PointPopUpText", pointPop, 0, 0, 200, 50);
		Add<NewScorePopUp>(pointPop.gameObject, "m_ScoreView", pointPopText);
		// The point popup starts hidden like the rest of the result window.
		pointPop.gameObject.SetActive(false);
		// The NEXT and CONTINUE buttons are kept because ResultController takes their GameObjects.
		var next = Loc(Button("NextButton", resultWin.transform, -300, -120, 180, 80, scene.NextArea, "NEXT"), "次のエリアへ");
		var cont = Loc(Button("ContinueButton", resultWin.transform, -100, -120, 180, 80, scene.Restart, "CONTINUE"), "つづける");
		Loc(Button("RetryButton", resultWin.transform, 100, -120, 180, 80, scene.ResetScene, "RETRY"), "やりなおす");
		Loc(Button("TitleButton", resultWin.transform, 300, -120, 180, 80, scene.LoadTitle, "TITLE"), "タイトルへ");
		// This button gets no click action here. Its reference goes to Scene_Main's RankingButton
		// field.
		var rankingButton = Loc(Button("ResultRankingButton", resultWin.transform, 0, -250, 300, 80, null, "RANKING"), "ランキング");
		var result = Add<ResultController>(resultWin.gameObject, "m_ScoreCountUp", countUp, "m_PointText", pointText,
			"m_PointPopUp", pointPop.GetComponent<NewScorePopUp>(), "m_NewRecordMark", newRecord.gameObject,
			"m_NextButton", next.gameObject, "m_ContinueButton", cont.gameObject);
		// The whole result window, with ResultController on it, starts inactive after all its
		// children are built.
		resultWin.gameObject.SetActive(false);

		// Slash effects: one per sword, shown at the pointer by SliceEffect.
		var slashRoot = Obj("SlashEffect");
		var sliceEffect = slashRoot.AddComponent<SliceEffect>();
		var slashes = new GameObject[5];
		// Slash prefabs are named Slash0 to Slash4 and stored at the matching index of the
		// SlashEffect array.
		for (int i = 0; i < 5; i++)
		{
			slashes[i] = Engine.Prefab("Slash" + i);
			slashes[i].AddComponent<TrailRenderer>();
		}
		var slicer = Obj("ObjectSlicer").AddComponent<ObjectSlicer>();

		// Managers.
		var gm = Obj("GameManager");
		Add<ScoreManager>(gm, "m_ScoreText", scoreText);
		Add<ComboManager>(gm, "m_ComboText", comboText);
		Add<TimeManager>(gm, "m_TimeText", timeText);
		Add<PlayerApproachObserver>(gm, "m_Player", player.transform);
		Add<RiverEffectManager>(gm, "m_Effect", Effect("Splash"));
		var missPop = MissPop();
		// The number and miss popups get two separate Standard materials, PopNumber and PopMiss.
		Add<PopManager>(gm, "m_MissPopObj", missPop.GetComponent<PopObj>(), "m_NumberMaterial", new Material(Shader.Find("Standard")) { name = "PopNumber" },
			"m_MissMaterial", new Material(Shader.Find("Standard")) { name = "PopMiss" });
		// The field names are kept exactly as given. The wood effect prefab is named CutEffectWood
		// but goes into the field CutEffect_wood. Every effect uses Effect's default lifetime of
		// 1.
		Add<EffectManager>(gm, "CutEffect", Effect("CutEffect"), "CutEffectDart", Effect("CutEffectDart"), "CutEffectKimono", Effect("CutEffectKimono"),
			"CutEffectLanterns", Effect("CutEffectLanterns"), "CutEffectWaterMeron", Effect("CutEffectWaterMeron"), "CutEffect_wood", Effect("CutEffectWood"),
			"m_AfterEffect", new[] { Effect("AfterEffect1"), Effect("AfterEffect2"), Effect("AfterEffect3"), Effect("AfterEffect4") });
		Add<ScorePopupManager>(gm, "m_ParentRectTransform", popupLayer, "m_ScorePopup", ScorePopupPrefab());
		// NiftyNetwork gets its own object rather than going on GameManager.
		Obj("NiftyNetwork").AddComponent<NiftyNetwork>();
		// s_WaterMaterial is no longer null here because Areas set it during the Set on sections
		// above.
		Add<ShederTime>(gm, "ShaderMaterial", new[] { s_WaterMaterial });

		// This one call hands Scene_Main every reference it uses. Field names are matched by
		// string, so a misspelt name is only caught by Engine.SetField.
		Set(scene, "m_player", pc, "m_SectionController", sections, "m_ResultController", result, "m_PauseWindow", pauseWindow,
			"m_SlashEffect", slashRoot, "ObjSlicer", slicer, "m_Death", death, "m_CutRange", cutRange, "m_SliceEffect", sliceEffect,
			"RankingButton", rankingButton, "SlashEffect", slashes);
	}

	// The DontDestroyOnLoad singletons: the title's survive, these copies remove themselves (they serve a scene loaded first).
	static void Survivors()
	{
		Managers();
		AudioManager();
		AdManager();
	}

	// The component's text (its own or its label's) shown in the saved language: English as built, or jp.
	static T Loc<T>(T c, string jp) where T : Component
	{
		// GetComponentInChildren checks the component's own object first. A Text returns itself,
		// while a Button returns its label child. The component needs a Text on itself or on a
		// child.
		var text = c.GetComponentInChildren<Text>();
		// The English text is whatever text the component was built with. Only the Japanese text
		// is passed in.
		Add<LocalizeUIText>(text.gameObject, "Text_JP", jp, "TEXT_EN", text.text);
		return c;
	}

	static BoxCollider Trigger(GameObject go, Vector3 center, Vector3 size)
	{
		var box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = center;
		box.size = size;
		return box;
	}

	// A particle effect prefab that removes itself.
	static GameObject Effect(string name, float life = 1f)
	{
		// The default lifetime of 1 is passed to EffectDestroy as m_LifeTime.
		var p = Engine.Prefab(name);
		p.AddComponent<ParticleSystem>();
		Add<EffectDestroy>(p, "m_LifeTime", life);
		return p;
	}

	// The "miss" popup: a rising text mesh; its digit slots also carry PopNumChange's particle digits.
	static GameObject MissPop()
	{
		var p = Engine.Prefab("MissPop");
		var digits = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			// The names come out as Number_1, Number_10 and Number_100 (10^i). The x offset 0.4 *
			// (1 - i) gives 0.4, 0 and -0.4, so the ones digit is rightmost and the hundreds digit
			// leftmost.
			digits[i] = Obj("Number_" + (int)Math.Pow(10, i), p.transform, new Vector3(0.4f * (1 - i), 0, 0));
			digits[i].AddComponent<MeshRenderer>();
			digits[i].AddComponent<ParticleSystemRenderer>();
			digits[i].SetActive(false);
		}
		var text = Obj("MissText", p.transform);
		text.AddComponent<TextMesh>().text = "miss";
		var textRenderer = text.AddComponent<MeshRenderer>();
		// PopObj's digit slots are set directly as members. The same three objects also go to
		// PopNumChange as its Number array.
		var pop = Add<PopObj>(p, "TextMeshR", textRenderer);
		pop.Number_1 = digits[0];
		pop.Number_10 = digits[1];
		pop.Number_100 = digits[2];
		Add<PopNumChange>(p, "Number", digits);
		// The miss popup lives 5 seconds, longer than the 1 used by Effect's default.
		Add<EffectDestroy>(p, "m_LifeTime", 5f);
		return p;
	}

	// The score popup with its digit images (NumberGlaphicsData).
	static ScorePopup ScorePopupPrefab()
	{
		var numbers = ScriptableObject.CreateInstance<NumberGlaphicsData>();
		var digits = new Graphic[10];
		// The digit index equals the digit, so m_Numbers[7] is the image for 7.
		for (int i = 0; i < 10; i++)
		{
			var d = Engine.Prefab("Digit" + i);
			var rt = d.AddComponent<RectTransform>();
			// Each digit is 30 x 40 and carries its own Digit<i> sprite. raycastTarget is off so
			// popups never catch taps.
			rt.sizeDelta = new Vector2(30, 40);
			var img = d.AddComponent<Image>();
			img.sprite = Sprite("Digit" + i);
			img.raycastTarget = false;
			digits[i] = img;
		}
		Engine.SetField(numbers, "m_Numbers", digits);
		var p = Engine.Prefab("ScorePopup");
		p.AddComponent<RectTransform>();
		Add<EffectDestroy>(p, "m_LifeTime", 1f);
		// The ScorePopup prefab removes itself after 1 second.
		return Add<ScorePopup>(p, "m_NumberData", numbers);
	}

	// ---- sliceable kinds and the sections ----

	static Material s_WaterMaterial;

	// A prefab with a cube mesh, collider, body (no gravity until cut), TSD4Target, CustomSliceable, Pauser and the kind's script T.
	static GameObject Kind<T>(Dictionary<string, GameObject> kinds, string name, Vector3 scale, params object[] fields) where T : SliceableObject
	{
		var p = Engine.Prefab(name);
		// The temporary cube only supplies the shared cube mesh. It is destroyed straight away so
		// it does not remain in the scene.
		var tmp = GameObject.CreatePrimitive(PrimitiveType.Cube);
		p.AddComponent<MeshFilter>().sharedMesh = tmp.GetComponent<MeshFilter>().sharedMesh;
		// Each kind gets its own material, named after the kind.
		p.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard")) { name = name };
		Object.DestroyImmediate(tmp);
		// The BoxCollider is added to a unit cube mesh, so it matches the mesh.
		p.AddComponent<BoxCollider>();
		p.transform.localScale = scale;
		// Gravity starts off, so the piece hangs where Layout puts it.
		p.AddComponent<Rigidbody>().useGravity = false;
		p.AddComponent<TSD4Target>();
		p.AddComponent<CustomSliceable>();
		// Add<T> sets the kind's own serialized fields from the name/value pairs passed in.
		Add<T>(p, fields);
		p.AddComponent<Pauser>();
		// A kind is stored under its name, and a second kind with the same name would replace the
		// first.
		kinds[name] = p;
		return p;
	}

	// The first child (the part that stays standing: the stump, the pole, the joint).
	static void Base(GameObject p, float y)
	{
		// -0.45 is in the scaled parent's local units, just above the unit cube's bottom face at
		// -0.5. For Bamboo (y scale 3) that is 1.35 world units below its centre.
		Obj("Base", p.transform, new Vector3(0, y, 0));
	}

	static Dictionary<string, GameObject> Kinds()
	{
		var k = new Dictionary<string, GameObject>();
		// The curve is linear, mapping 0 to 0 and 1 to 1, and is used as BambooShoot's ease curve.
		var linear = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		Base(Kind<Bamboo>(k, "Bamboo", new Vector3(0.4f, 3, 0.4f)), -0.45f);
		Kind<Bale>(k, "Bale", new Vector3(1, 1, 1), "m_Distance", 20f, "m_Power", 120f);
		Base(Kind<BambooShoot>(k, "BambooShoot", new Vector3(0.6f, 1.5f, 0.6f), "m_ApproachDistance", 25f, "m_MoveTime", 0.5f, "m_EaseAnimationCurve", linear), -0.45f);
		Kind<WaterMelon>(k, "WaterMelon", new Vector3(0.8f, 0.8f, 0.8f), "m_AngulerVelocity", 3f);
		Kind<WaterMelon2>(k, "WaterMelon2", new Vector3(0.8f, 0.8f, 0.8f), "m_Distance", 40f, "m_Velocity", new Vector3(0, 0, -6));
		Kind<Radish>(k, "Radish", new Vector3(0.3f, 1.2f, 0.3f));
		Kind<Stone>(k, "Stone", new Vector3(0.5f, 0.5f, 0.5f), "m_Distance", 40f, "m_Velocity", new Vector3(0, 0, -6));
		Kind<Temari>(k, "Temari", new Vector3(0.6f, 0.6f, 0.6f));
		Kind<Vase>(k, "Vase", new Vector3(0.6f, 1, 0.6f));
		Kind<Armor>(k, "Armor", new Vector3(1, 1.6f, 0.6f));
		Kind<Scroll>(k, "Scroll", new Vector3(0.8f, 1.4f, 0.1f));
		Kind<StoneFence>(k, "StoneFence", new Vector3(3, 1, 0.5f));
		Kind<DontSliceObject>(k, "Bomb", new Vector3(0.8f, 0.8f, 0.8f));
		// Tatami tips over and turns its gravity on: the frozen y stands in for the floor that holds it.
		Kind<Tatami>(k, "Tatami", new Vector3(1.2f, 2, 0.1f)).GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionY;
		Base(Kind<Scarecrow>(k, "Scarecrow", new Vector3(1, 2, 0.3f)), -0.45f);
		foreach (var name in new[] { "Arrow", "Spear" })
		{
			var p = name == "Arrow" ? Kind<Arrow>(k, name, new Vector3(0.1f, 0.1f, 1.5f), "m_ApproachDistance", 40f) : Kind<Spear>(k, name, new Vector3(0.1f, 2, 0.1f));
			var trail = Obj("Trail", p.transform);
			// MainPa is set through the SliceableObject base, so the same call serves both Arrow
			// and Spear.
			Engine.SetField(p.GetComponent<SliceableObject>(), "MainPa", trail.AddComponent<ParticleSystem>());
		}
		// The spear flies along its up axis: tilted to point at the player.
		k["Spear"].transform.localRotation = Quaternion.Euler(-90, 0, 0);
		var wisp = Kind<WillOTheWisp>(k, "WillOTheWisp", new Vector3(0.5f, 0.5f, 0.5f), "m_Speed", 1f, "m_MoveRadiusX", 2f);
		Obj("Flame", wisp.transform).AddComponent<ParticleSystem>();

		// The spider hangs from its thread (SpiderLine, joined to it by the spider's FixedJoint).
		var spider = Kind<Spider>(k, "Spider", new Vector3(0.6f, 0.6f, 0.6f));
		// This Join point sits half a unit above the spider's centre, on its top face.
		Obj("Join", spider.transform, new Vector3(0, 0.5f, 0));
		Obj("Trail", spider.transform).AddComponent<TrailRenderer>();
		var line = Kind<SpiderLine>(k, "SpiderLine", new Vector3(0.1f, 5, 0.1f));
		line.transform.SetParent(spider.transform, false);
		// The offset is in the spider's scaled space (0.6), so the thread centre ends up 1.8 world
		// units above the spider. The thread's own scale also multiplies with the spider's.
		line.transform.localPosition = new Vector3(0, 3, 0);
		Obj("Join", line.transform, new Vector3(0, -0.45f, 0));
		// The FixedJoint ties the spider to the thread's body, so the two move together.
		spider.AddComponent<FixedJoint>().connectedBody = line.GetComponent<Rigidbody>();
		// SpiderLine is removed from the dictionary because it only exists inside the spider. A
		// Layout entry naming it would throw KeyNotFoundException.
		k.Remove("SpiderLine");
		// It comes down from its nest (its target height is local, 0 to 1.5 below the nest).
		var nest = Engine.Prefab("SpiderNest");
		spider.transform.SetParent(nest.transform, false);
		spider.transform.localPosition = new Vector3(0, 1, 0);
		// The "Spider" entry now points to the nest, so placing "Spider" copies the nest with the
		// spider and thread under it.
		k["Spider"] = nest;

		// The boss: Wisdom (cut 100 times, kept whole) under its mover.
		var boss = Engine.Prefab("WisdomMove");
		var wisdom = Kind<Wisdom>(k, "Wisdom", new Vector3(2.5f, 2.5f, 1));
		// Wisdom is removed from the dictionary, so it can only be placed through WisdomMove.
		k.Remove("Wisdom");
		wisdom.transform.SetParent(boss.transform, false);
		wisdom.transform.localPosition = new Vector3(0, 1.5f, 0);
		// m_KeepWhole is set on CustomSliceable, separately from the Wisdom script.
		Engine.SetField(wisdom.GetComponent<CustomSliceable>(), "m_KeepWhole", true);
		wisdom.AddComponent<Animator>();
		var crisis = Obj("CrisisEffect", boss.transform);
		crisis.AddComponent<ParticleSystem>();
		// The crisis effect starts inactive, and WisdomMove receives it as m_CrisisEffect.
		crisis.SetActive(false);
		Add<WisdomMove>(boss, "m_Wisdom", wisdom.GetComponent<Wisdom>(), "m_CrisisEffect", crisis);
		k["WisdomMove"] = boss;

		// Scenery that is not cut.
		var lantern = Engine.Prefab("Lantern");
		var lanternBody = Cube("LanternBody", lantern.transform, new Vector3(0, 1, 0), new Vector3(0.6f, 2, 0.6f));
		// The lantern is not built with Kind, so it gets no collider, Rigidbody or sliceable
		// components.
		Object.DestroyImmediate(lanternBody.GetComponent<Collider>());
		lantern.AddComponent<NonSliceableObject>();
		k["Lantern"] = lantern;
		return k;
	}

	// (kind, x, y, z) for each area: together they use every sliceable kind.
	static readonly object[][] Layout =
	{
		new object[] { "Bamboo", -1.5f, 1.5f, 40f, "Bale", -3f, 0.8f, 65f, "WaterMelon", 1f, 1f, 80f, "Bamboo", 1.5f, 1.5f, 110f, "Radish", -1f, 1.2f, 130f, "Temari", 0f, 1f, 160f, "Bomb", 1.5f, 1f, 185f, "Bamboo", 0f, 1.5f, 210f },
		new object[] { "Arrow", 0f, 1.2f, 50f, "Stone", -1f, 1f, 75f, "Scroll", 1f, 1.2f, 100f, "Spear", -1f, 1.5f, 125f, "WaterMelon2", 1f, 1f, 150f, "Vase", 0f, 0.5f, 180f, "Bamboo", -1.5f, 1.5f, 205f },
		new object[] { "BambooShoot", -1f, 0f, 45f, "Tatami", 1f, 1f, 70f, "Armor", -1f, 0.8f, 95f, "StoneFence", 0f, 0.5f, 120f, "Spider", 1f, 2.5f, 150f, "BambooShoot", 1f, 0f, 175f, "Temari", -1f, 1f, 200f },
		new object[] { "Scarecrow", -1.5f, 1f, 45f, "WillOTheWisp", 0f, 1.5f, 75f, "Scarecrow", 1.5f, 1f, 100f, "Bamboo", 0f, 1.5f, 130f, "WillOTheWisp", 0f, 1.2f, 160f, "Scarecrow", 0f, 1f, 190f },
		new object[] { "Arrow", 1f, 1.2f, 45f, "Bale", -3f, 0.8f, 70f, "Stone", 1f, 1f, 95f, "Vase", -1f, 0.5f, 120f, "Bomb", 0f, 1f, 145f, "Temari", 1f, 1f, 170f, "Spear", 0f, 1.5f, 200f },
		new object[] { "Spider", -1f, 2.5f, 45f, "WillOTheWisp", 0f, 1.5f, 75f, "Tatami", 0f, 1f, 100f, "Armor", 1f, 0.8f, 125f, "Radish", 0f, 1.2f, 150f, "Scroll", -1f, 1.2f, 180f },
		new object[] { "Bamboo", -1.5f, 1.5f, 40f, "Temari", 1f, 1f, 70f, "WisdomMove", 0f, 0f, 120f, "Armor", 0f, 0.8f, 200f },
	};

	static GameObject[] Areas(Dictionary<string, GameObject> kinds)
	{
		// The water material is created here, before the areas, because the river below and
		// ShederTime in Build both use it.
		s_WaterMaterial = new Material(Shader.Find("Standard")) { name = "Water" };
		var areas = new GameObject[Layout.Length];
		for (int a = 0; a < areas.Length; a++)
		{
			// Build makes one area prefab per Layout row, seven in total, named Area0 to Area6.
			var root = areas[a] = Engine.Prefab("Area" + a);
			var ground = Cube("Ground", root.transform, new Vector3(0, -0.5f, SectionLength / 2 + 20), new Vector3(12, 1, SectionLength + 60));
			// The ground is visual only. With its collider removed, nothing stands on it through
			// physics.
			Object.DestroyImmediate(ground.GetComponent<Collider>());
			var l = Layout[a];
			// Each Layout entry takes four slots: kind name, then x, y, z. The unboxing casts need
			// exact string and float values, so a double or int there throws InvalidCastException.
			for (int i = 0; i < l.Length; i += 4)
				Place(kinds[(string)l[i]], root, new Vector3((float)l[i + 1], (float)l[i + 2], (float)l[i + 3]));
			// z runs 30, 70, 110, 150, 190, 230, giving six lantern pairs at x ±7. The next value,
			// 270, is not below 240.
			for (float z = 30; z < SectionLength; z += 40)
			{
				Place(kinds["Lantern"], root, new Vector3(-7, 0, z));
				Place(kinds["Lantern"], root, new Vector3(7, 0, z));
			}
			// Area index 3 is the fourth Layout row, the scarecrow area.
			if (a == 3)
			{
				// The river the scarecrows' pieces fall into.
				var river = Cube("River", root.transform, new Vector3(0, -0.6f, 120), new Vector3(12, 1, 180));
				// The river keeps its collider as a trigger tagged RiverFloor. It is centred at z
				// 120 and 180 long, spanning z 30 to 210.
				river.tag = "RiverFloor";
				river.GetComponent<BoxCollider>().isTrigger = true;
				river.GetComponent<MeshRenderer>().sharedMaterial = s_WaterMaterial;
				Add<SortingLayer>(river, "layerName", "Water", "orderInLayer", 1);
			}
		}
		return areas;
	}

	static void Place(GameObject kind, GameObject section, Vector3 pos)
	{
		var go = Object.Instantiate(kind);
		// Instantiate names the copy with a "(Clone)" suffix, and this line restores the prefab's
		// name.
		go.name = kind.name;
		// worldPositionStays false, then localPosition, puts pos relative to the area root rather
		// than the world.
		go.transform.SetParent(section.transform, false);
		go.transform.localPosition = pos;
	}
}
