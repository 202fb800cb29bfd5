using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using Mode = Scene_Main.GameMode;
using State = Scene_Main.ChallengeState;

// The play through Scene_Main as the start builds it.
public class MainSceneTests
{
	// A first launch, then Scene_Main with the given area, mode and sword.
	static void Play(int area = 0, Mode mode = Mode.Challenge, int sword = 0, int lastCheckPoint = 0)
	{
		TestSupport.Launch();
		var data = SaveLoad.GetPlayerData();
		data.SetAreaNum = area;
		data.selectedSword = sword;
		data.SetLastCheckPoint(lastCheckPoint);
		SaveLoad.GetTempData().gameMode = mode;
		Engine.LoadScene("Scene_Main");
		// As the title's fade into the scene does, a flash brings the fade canvas (and its Pauser) to life unpaused.
		FadeManager.Instance.Flash(Color.white, 0.01f);
		Engine.Run(0.1f);
	}

	static Scene_Main Main => Scene_Main.Instance;
	static PlayerController Player => Main.player;
	static TimeManager Timer => SingletonMonoBehaviour<TimeManager>.Instance;
	static ComboManager Combo => SingletonMonoBehaviour<ComboManager>.Instance;
	static DeathblowController Death => SingletonMonoBehaviour<DeathblowController>.Instance;
	static SaveLoad.PlayerData Data => SaveLoad.GetPlayerData();
	static string Txt(string name) => GameObject.Find(name).GetComponent<Text>().text;
	static bool Shown(string name) => GameObject.Find(name) != null;
	static void Tap(string name) => Program.Tap(name);
	static AudioSource SE => SingletonMonoBehaviour<AudioManager>.Instance.GetComponents<AudioSource>()[1];
	static int Cut<T>() where T : Component => Object.FindObjectsOfType<T>().Count(o => o.GetComponent<CustomSliceable>().sliceCount > 0);

	// Runs until an object of that name is checked in (in the front range).
	static TSD4Target WaitTarget(string name)
	{
		for (int i = 0; i < 1200; i++)
		{
			var t = TSD4Target.targets.FirstOrDefault(x => x != null && x.name == name);
			if (t != null) return t;
			Engine.Step();
		}
		throw new Xunit.Sdk.XunitException(name + " never came into range");
	}

	static Vector2 ScreenOf(Component c)
	{
		Vector3 s = Camera.main.WorldToScreenPoint(c.GetComponent<TSD4Target>().GetCenterPosition());
		return new Vector2(s.x, s.y);
	}

	static void SwipeAcross(Component c)
	{
		Vector2 s = ScreenOf(c);
		Program.Swipe(s + new Vector2(-150, 5), s + new Vector2(150, -5));
	}

	static void TimeOut()
	{
		Timer.SetTime(0.05f);
		Engine.Run(0.2f);
	}

	// ---- running, cutting, score, combo, time ----

	[Fact]
	public void StartSetsTimeSwordAndRunsThePlayer()
	{
		Play(0, sword: 2);
		Assert.Equal("90", Txt("TimeText")); // 70 for area 0, +20 on the tutorial
		Assert.Equal(8, Object.FindObjectOfType<ObjectSlicer>().MaxSlashTime);
		Assert.Equal(60, Death.MaxPoint);
		Assert.Equal(10f, GameObject.Find("CutRangeFront").GetComponent<BoxCollider>().size.z);
		Assert.Equal("Slash2(Clone)", Object.FindObjectOfType<SliceEffect>().transform.GetChild(0).name);
		float z = Player.transform.position.z;
		Engine.Run(3f);
		Assert.InRange(Player.transform.position.z - z, 23.5f, 24.5f);
		// The melon is launched at the player once it is within 70.
		Assert.Equal(-5f, Object.FindObjectOfType<WaterMelon>().GetComponent<Rigidbody>().velocity.z, 2);
		TestSupport.AssertClean();

		Play(1);
		Assert.Equal("40", Txt("TimeText"));
	}

	[Fact]
	public void SwipeCutsACheckedInObject()
	{
		Play(0);
		var bamboo = WaitTarget("Bamboo");
		float time = Timer.time;
		SwipeAcross(bamboo);
		Assert.Equal(2, Cut<Bamboo>());
		Assert.NotNull(GameObject.Find("CutEffectWood(Clone)"));
		Assert.NotNull(GameObject.Find("ScorePopup(Clone)"));
		Assert.Equal("Cut", SE.lastOneShot.name);
		Assert.Equal("7", Txt("ScoreText"));
		Assert.Equal("1", Txt("ComboText"));
		Assert.Equal(1, Death.point);
		Assert.InRange(Timer.time - time, 0.7f, 0.8f); // +1 for the bamboo, 0.25 s of swipe
		TestSupport.AssertClean();
	}

	[Fact]
	public void AnObjectPassedUncutCostsComboAndTime()
	{
		Play(0);
		WaitTarget("Bamboo");
		Combo.AddCombo();
		float time = Timer.time;
		Engine.Run(1.5f);
		Assert.InRange(time - Timer.time, 11.45f, 11.55f); // 1.5 s and the 10 s penalty
		Assert.Equal("0", Txt("ComboText"));
		Assert.Equal(1, Combo.ignoreCount);
		Assert.Equal("miss", GameObject.Find("MissText").GetComponent<TextMesh>().text);
		TestSupport.AssertClean();
	}

	[Fact]
	public void TimeRunningOutEndsThePlay()
	{
		Play(1);
		Engine.Run(1f);
		Assert.Equal("39", Txt("TimeText"));
		TimeOut();
		Assert.Equal(State.Result, Main.challengeState);
		Assert.True(Pauser.isPause);
		Assert.True(Shown("ResultWindow"));
		Assert.True(Shown("ContinueButton"));
		TestSupport.AssertClean();
	}

	[Fact]
	public void ScarecrowPieceSplashesOnTheRiver()
	{
		Play(3);
		SwipeAcross(WaitTarget("Scarecrow"));
		bool splash = false;
		for (int i = 0; i < 120 && !splash; i++)
		{
			Engine.Step();
			splash = GameObject.Find("Splash(Clone)") != null;
		}
		Assert.True(splash);
		TestSupport.AssertClean();
	}

	[Fact]
	public void ScoreComboAndTimeRules()
	{
		Play(0);
		var score = ScoreManager.Instance;
		// Penalties: 10 s for an uncut object, 20 s with a flash and a sound for one not to be cut.
		float time = Timer.time;
		Object.FindObjectOfType<Temari>().GetComponent<TSD4Target>().CheckOut();
		Assert.Equal(time - 10f, Timer.time, 3);
		var bomb = Object.FindObjectOfType<DontSliceObject>();
		bomb.GetComponent<TSD4Target>().CheckOut();
		Assert.Equal(time - 30f, Timer.time, 3);
		Assert.True(FadeManager.Instance.isFading);
		Assert.Equal("BombCut", SE.clip.name);

		// Add: score x 1.15^combo, combo +1, the object's time.
		Combo.AddCombo();
		Combo.AddCombo();
		var radish = Object.FindObjectOfType<Radish>();
		radish.GetComponent<CustomSliceable>().Slice(radish.transform.position, Vector3.up);
		Assert.Equal(16, score.score); // 12 x 1.15^2 = 15.87
		Assert.Equal(3, Combo.combo);
		Assert.Equal(time - 29f, Timer.time, 3);
		// Sub: takes score x factor away, resets the combo, gives no time.
		bomb.GetComponent<CustomSliceable>().Slice(bomb.transform.position, Vector3.up);
		Assert.Equal(1, score.score); // 16 - 10 x 1.15^3 (15.2)
		Assert.Equal(0, Combo.combo);
		Assert.Equal(time - 29f, Timer.time, 3);
		score.SubScore(100);
		Assert.Equal("0", Txt("ScoreText"));

		// The finish event fires once at zero, again after time was added.
		int finished = 0;
		Timer.AddOnFinishEvent(() => finished++);
		Timer.SubTime(1000);
		Timer.SubTime(5);
		Assert.Equal(1, finished);
		Timer.AddTime(1);
		Timer.SubTime(2);
		Assert.Equal(2, finished);
		TestSupport.AssertClean();
	}

	[Fact]
	public void SliceRules()
	{
		// A swipe cuts at most the sword's MaxSlashTime objects (6 for sword 0).
		Play(0);
		var kind = Object.FindObjectOfType<Bamboo>().gameObject;
		var row = Enumerable.Range(0, 10).Select(i => Object.Instantiate(kind, new Vector3(i - 4.5f, 1.5f, 7), Quaternion.identity)).ToList();
		Engine.Run(0.05f);
		float y = ScreenOf(row[0].transform).y;
		Program.Swipe(new Vector2(0, y), new Vector2(Screen.width, y));
		Assert.Equal(6, row.Count(b => b.GetComponent<CustomSliceable>().sliceCount > 0));

		// An object is cut once a swipe, however often the swipe crosses it.
		var bamboo = WaitTarget("Bamboo");
		int combo = Combo.combo;
		Vector2 s = ScreenOf(bamboo);
		Engine.PointerDown(s + new Vector2(-150, 0));
		Engine.Step();
		foreach (float dx in new[] { 150f, -150f, 150f, -150f })
		{
			Engine.PointerMove(s + new Vector2(dx, 0));
			Engine.Step();
		}
		Engine.PointerUp();
		Engine.Step();
		Assert.Equal(1, bamboo.GetComponent<CustomSliceable>().sliceCount);
		Assert.Equal(combo + 1, Combo.combo);

		// The mesh split keeps every triangle on its side of the plane, and the stump (a child) in the piece on its side.
		foreach (float up in new[] { 1f, -1f })
		{
			var far = Object.FindObjectsOfType<Bamboo>().OrderBy(b => b.transform.position.z).Last(b => b.GetComponent<CustomSliceable>().sliceCount == 0).transform;
			Vector3 p = far.position + new Vector3(0, 0.3f, 0), n = new Vector3(0.3f, up, 0.2f).normalized;
			var pieces = far.GetComponent<CustomSliceable>().Slice(p, n);
			for (int k = 0; k < 2; k++)
			{
				var t = pieces[k].transform;
				var mesh = t.GetComponent<MeshFilter>().mesh;
				Assert.NotEmpty(mesh.triangles);
				foreach (int i in mesh.triangles)
					Assert.True((1 - 2 * k) * Vector3.Dot(n, t.TransformPoint(mesh.vertices[i]) - p) > -1e-4f);
				Assert.Equal((k == 1) == (up > 0), t.GetChild(0).gameObject.activeSelf);
			}
		}
		TestSupport.AssertClean();
	}

	// ---- pause, result, records ----

	[Fact]
	public void PauseFreezesThePlayAndResumeGoesOn()
	{
		Play(0);
		Engine.Run(3f);
		var melon = Object.FindObjectOfType<WaterMelon>().transform;
		// A pausable object whose body is on its child: the child's body is paused with it.
		var holder = new GameObject("Holder");
		holder.AddComponent<Pauser>();
		var child = new GameObject("Child");
		child.transform.SetParent(holder.transform);
		child.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
		Engine.Step();
		Tap("PauseButton");
		Assert.Equal(State.Pause, Main.challengeState);
		Assert.True(Shown("PauseWindow"));
		float z = Player.transform.position.z, melonZ = melon.position.z, time = Timer.time, childZ = child.transform.position.z;
		Engine.Run(1f);
		Assert.Equal(z, Player.transform.position.z);
		Assert.Equal(melonZ, melon.position.z);
		Assert.Equal(time, Timer.time);
		Assert.Equal(childZ, child.transform.position.z);
		Tap("ResumeButton");
		Assert.Equal(State.Playing, Main.challengeState);
		Assert.False(Shown("PauseWindow"));
		Engine.Run(0.5f);
		Assert.True(Player.transform.position.z > z + 3.5f);
		Assert.True(melon.position.z < melonZ - 2f);
		Assert.True(child.transform.position.z > childZ + 2f);
		// Escape pauses and resumes too; a swipe held through the pause is cancelled and cuts nothing.
		var bamboo = WaitTarget("Bamboo");
		Vector2 s = ScreenOf(bamboo);
		Engine.PointerDown(s - new Vector2(150, 0));
		Engine.Step();
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(State.Pause, Main.challengeState);
		Engine.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(State.Playing, Main.challengeState);
		Engine.PointerMove(s + new Vector2(150, 0));
		Engine.Step();
		Engine.PointerUp();
		Engine.Step();
		Assert.Equal(0, bamboo.GetComponent<CustomSliceable>().sliceCount);
		TestSupport.AssertClean();
	}

	[Fact]
	public void PauseRetryRestartsAndPauseTitleLeaves()
	{
		Play(2);
		Engine.Run(2f);
		Tap("PauseButton");
		Tap("PauseRetryButton");
		Engine.Run(1f);
		Assert.Equal("Scene_Main", Application.loadedLevelName);
		Assert.Equal(State.Playing, Main.challengeState);
		Assert.Equal(2, Main.sectionController.GetNowArea);
		Assert.InRange(Player.transform.position.z, 1f, 8f);
		Tap("PauseButton");
		Tap("PauseTitleButton");
		Engine.Run(1f);
		Assert.Equal("Scene_Title", Application.loadedLevelName);
		TestSupport.AssertClean();
	}

	[Fact]
	public void ResultCountsUpAddsPointsAndKeepsTheRecord()
	{
		Play(0, sword: 1);
		int points = Data.havePoints;
		ScoreManager.Instance.AddScore(2500);
		TimeOut();
		Assert.NotEqual("2500", Txt("ResultScoreText"));
		Engine.Run(1.5f);
		Assert.Equal("2500", Txt("ResultScoreText"));
		Assert.Equal(points + 2, Data.havePoints);
		Assert.Equal((points + 2).ToString(), Txt("ResultPointText"));
		Assert.True(Shown("NewRecord"));
		Assert.Equal(2500, Data.MaxScore[0]);
		Assert.Equal(1, Data.USE_SWORD[0]);
		Assert.True(Data.DateTimeArea[0] > System.DateTime.Now.AddMinutes(-1));
		Assert.False(Shown("NextButton"));

		// Continue: 10 more seconds and play goes on.
		Tap("ContinueButton");
		Assert.Equal(State.Playing, Main.challengeState);
		Assert.False(Shown("ResultWindow"));
		Engine.Run(1f);
		Assert.InRange(Timer.time, 8.9f, 9.1f);
		Assert.True(Main.watchedAdMoview);
		TestSupport.AssertClean();
	}

	[Fact]
	public void ResultSendsTheAreaBestToTheRanking()
	{
		Play(0, sword: 1);
		Data.MaxScore[0] = 500;
		ScoreManager.Instance.AddScore(300);
		// No answer: the send fails after 10 s and the button stays off; the next result's send succeeds.
		NCMB.NCMBStore.Offline = true;
		TimeOut();
		var button = GameObject.Find("ResultRankingButton").GetComponent<Button>();
		Engine.Run(11f);
		Assert.False(button.interactable);
		NCMB.NCMBStore.Offline = false;
		Tap("ContinueButton");
		TimeOut();
		Assert.True(button.interactable);
		NCMB.NCMBObject sent = null;
		new NCMB.NCMBQuery<NCMB.NCMBObject>("StageRanking_0").FindAsync((list, e) => sent = list.Single());
		Engine.Step();
		Assert.Equal(500, System.Convert.ToInt32(sent["score"]));
		Assert.Equal(1, System.Convert.ToInt32(sent["sword"]));
		TestSupport.AssertClean();
	}

	[Fact]
	public void GoalOffersTheNextAreaWhichLoads()
	{
		Play(0);
		Player.SetPositionZ(MainScene.SectionLength - 1);
		Engine.Run(0.3f);
		Assert.Equal(State.Result, Main.challengeState);
		Assert.True(Shown("NextButton"));
		Assert.False(Shown("ContinueButton"));
		Assert.True(Shown("RetryButton") && Shown("TitleButton"));
		Tap("NextButton");
		Engine.Run(1f);
		Assert.Equal(1, Main.sectionController.GetNowArea);
		Assert.NotNull(Object.FindObjectOfType<Arrow>());
		Assert.InRange(Timer.time, 39f, 40f);
		TestSupport.AssertClean();
	}

	[Fact]
	public void PassingAnAreaUnlocksAndKeepsTheFewestIgnored()
	{
		Play(1, lastCheckPoint: 1);
		Combo.IgnoreObject();
		Player.SetPositionZ(MainScene.SectionLength - 1);
		Engine.Run(0.3f);
		Assert.Equal(2, Data.lastCheckPoint);
		Assert.Equal(1, Data.Ignorecount[1]);
		Assert.False(Data.TutorialFlag);
		// Back on the title the next area is open and sword 1 (after area 1) is granted.
		Tap("TitleButton");
		Engine.Run(1f);
		Assert.Equal("Scene_Title", Application.loadedLevelName);
		Assert.True(Object.FindObjectsOfType<AreaButton>().Single(a => a.AreaNum == 2).IsUnRock);
		Assert.True(SaveLoad.GetSwordPurchaseState(1));
		TestSupport.AssertClean();
	}

	[Fact]
	public void RecordAndButtonRules()
	{
		// Record only when strictly higher; Continue only once.
		Play(0);
		Data.MaxScore[0] = 100;
		ScoreManager.Instance.AddScore(100);
		TimeOut();
		Assert.False(Shown("NewRecord"));
		Assert.True(Shown("ContinueButton"));
		Tap("ContinueButton");
		ScoreManager.Instance.AddScore(1);
		TimeOut();
		Assert.True(Shown("NewRecord"));
		Assert.Equal(101, Data.MaxScore[0]);
		Assert.False(Shown("ContinueButton"));

		// A goal in the last area has no Next; Endless ends on time with Continue; points at least 1.
		Play(6);
		Player.SetPositionZ(MainScene.SectionLength + 0.5f);
		Engine.Run(0.3f);
		Assert.Equal(State.Result, Main.challengeState);
		Assert.False(Shown("NextButton"));
		// An endless score is the endless best alone: no area best, no area ranking; a tie is no record.
		Play(0, Mode.Endless);
		int points = Data.havePoints;
		ScoreManager.Instance.AddScore(50);
		TimeOut();
		Assert.True(Shown("NewRecord"));
		Assert.False(Shown("NextButton"));
		Assert.Equal(points + 1, Data.havePoints);
		Assert.Equal(0, Data.MaxScore[0]);
		Assert.False(GameObject.Find("ResultRankingButton").GetComponent<Button>().interactable);
		Tap("ContinueButton");
		TimeOut();
		Assert.False(Shown("NewRecord"));
		TestSupport.Restart();
		Assert.Equal("50", Program.Find("EndlessBestText").GetComponent<Text>().text);
		TestSupport.AssertClean();
	}

	// ---- Endless, deathblow, boss ----

	[Fact]
	public void EndlessCheckPointBringsTheNextSection()
	{
		Play(0, Mode.Endless);
		Assert.Equal(Mode.Endless, Main.gameMode);
		Player.SetPositionZ(MainScene.SectionLength - 2);
		Engine.Run(0.5f);
		Assert.True(FadeManager.Instance.isFading);
		Engine.Run(2.5f);
		Assert.InRange(Player.transform.position.z, 20f, 32f);
		Assert.Equal(1, Main.sectionController.GetNowArea);
		Assert.NotNull(Object.FindObjectOfType<Arrow>());
		Assert.Null(Object.FindObjectOfType<Bale>());
		Assert.Equal(State.Playing, Main.challengeState);
		// Time running out during the next flash: that section is built under the result, and Continue plays on in it.
		Engine.Run(1.5f);
		Player.SetPositionZ(MainScene.SectionLength - 2);
		Engine.Run(0.5f);
		TimeOut();
		Engine.Run(4f);
		Assert.Equal(2, Main.sectionController.GetNowArea);
		Tap("ContinueButton");
		float z = Player.transform.position.z;
		Engine.Run(0.5f);
		Assert.True(Player.transform.position.z > z + 3f);
		TestSupport.AssertClean();
	}

	[Fact]
	public void DeathblowCutsEveryCheckedInObject()
	{
		Play(0);
		var button = GameObject.Find("DeathblowButton").GetComponent<Button>();
		Assert.False(button.interactable);
		WaitTarget("Bamboo");
		Death.AddPoint(Death.MaxPoint);
		Assert.True(button.interactable);
		var skill = GameObject.Find("SkillEffect").transform;
		float x = skill.localPosition.x;
		Tap("DeathblowButton");
		Assert.Equal(2, Cut<Bamboo>());
		Assert.Equal(0, Death.point);
		Assert.False(button.interactable);
		Assert.True(skill.localPosition.x > x);
		TestSupport.AssertClean();
	}

	[Fact]
	public void BossWakesFallsToCutsAndBurnsTheCastle()
	{
		Play(6);
		var boss = Object.FindObjectOfType<WisdomMove>();
		var wisdom = boss.GetComponentInChildren<Wisdom>();
		Player.SetPositionZ(100);
		Engine.Run(0.5f);
		Assert.False(boss.isAwake);
		Engine.Run(0.7f);
		Assert.True(boss.isAwake);
		Assert.True(Shown("CastleDark"));
		Assert.Contains(wisdom.GetComponent<TSD4Target>(), TSD4Target.targets);
		float z = Player.transform.position.z;
		for (int i = 0; i < 100; i++) SwipeAcross(wisdom);
		Assert.Equal(z, Player.transform.position.z); // held while the boss fights
		Assert.True(boss.isCrisis && !boss.isDead);
		SwipeAcross(wisdom);
		Assert.Contains("Attack", wisdom.GetComponent<Animator>().triggers);
		Assert.Contains("knockBack", wisdom.GetComponent<Animator>().triggers);
		Assert.True(boss.isDead);
		Assert.True(Shown("CastleFire"));
		Engine.Run(2f);
		Assert.True(boss == null);
		Assert.True(Player.transform.position.z > z + 10f);
		TestSupport.AssertClean();
	}

	[Fact]
	public void GaugeAndBossRules()
	{
		// The gauge: fills by points up to MaxPoint, empties on use and on Init.
		Play(6, sword: 4);
		Assert.Equal(50, Death.MaxPoint);
		var gauge = GameObject.Find("DeathblowGauge").GetComponent<Image>();
		Death.AddPoint(49);
		Assert.False(Death.isFull);
		Assert.Equal(0.98f, gauge.fillAmount, 3);
		Death.AddPoint(5);
		Assert.Equal(50, Death.point);
		Death.OnClickDeathblow();
		Assert.Equal(0, Death.point);
		Death.AddPoint(3);
		Death.Init();
		Assert.Equal(0f, gauge.fillAmount);

		// The boss: knocked back every 10th cut, in crisis after 50, defeated after 100.
		var boss = Object.FindObjectOfType<WisdomMove>();
		Player.SetPositionZ(108.5f);
		Engine.Step();
		Assert.True(boss.isAwake);
		var wisdom = boss.GetComponentInChildren<CustomSliceable>();
		for (int cut = 1; cut <= 101; cut++)
		{
			float z = boss.transform.position.z;
			wisdom.Slice(wisdom.transform.position, Vector3.up);
			Assert.Equal(cut % 10 == 0, boss.transform.position.z > z + 1f);
			Assert.Equal(cut > 50, boss.isCrisis);
			Assert.Equal(cut > 100, boss.isDead);
		}
		// The castle burns once.
		GameObject.Find("CastleFire").SetActive(false);
		Main.CastleFire();
		Assert.False(Shown("CastleFire"));
		TestSupport.AssertClean();
	}
}
