/*
 * Tests library helpers and components that game scripts never call: counters, CSV localisation,
 * serialised tables, PlayerPrefs lists, random and maths helpers, colour setters, tweens, UI hit
 * tests, fades, the back key, save rules, and the popups and movers placed in Scene_Main. Most
 * tests start with Bare, which launches an empty "Lib" scene, and then build GameObjects through
 * the Placeholders helpers (Obj, Add, Image, Canvas and others). Engine.Run and Engine.Step
 * advance simulated time and frames, so the numbers in the assertions are times in seconds. Field
 * reads private fields so a test can reach components that a scene wires up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using RandomExtension;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using uTools;
using Xunit;
using static Placeholders;
using Object = UnityEngine.Object;
using Transition = UnityEngine.UI.Selectable.Transition;

// The library calls and the components that no script calls: one test per call, component or group.
public class LibraryTests
{
	/// <summary>
	/// A concrete MonoBehaviour that hosts the DelayMethod coroutines.
	/// </summary>
	public class Dummy : MonoBehaviour { }
	/// <summary>
	/// Closed generic types, because the table base and its pair type are only used through
	/// concrete subclasses.
	/// </summary>
	public class IntPair : CustomDictionary.KeyAndValue<string, int> { }
	public class IntTable : CustomDictionary.TableBase<string, int, IntPair> { }

	// A first launch on an empty scene: fresh save folder, engine and game statics.
	static void Bare()
	{
		// An empty scene, so that only the objects each test adds are present.
		Engine.RegisterScene("Lib", () => { });
		TestSupport.Launch("Lib");
	}

	/// <summary>
	/// Reads a field by name, private ones included, and walks up the base types. DeclaredOnly
	/// lookups do not see private fields declared in a base class, so each level is searched in
	/// turn. It throws MissingFieldException when no level has the field.
	/// </summary>
	static T Field<T>(object o, string name)
	{
		for (var t = o.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null) return (T)f.GetValue(o);
		}
		throw new MissingFieldException(name);
	}

	/// <summary>
	/// Compares positions within 0.01 units, which absorbs float drift from animated moves.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b) { return (a - b).magnitude < 0.01f; }

	/// <summary>
	/// The screen centre, worked out once when the class loads, used as the pointer position over
	/// centred UI.
	/// </summary>
	static readonly Vector2 Centre = new Vector2(Screen.width / 2f, Screen.height / 2f);

	[Fact]
	public void CountUpCountsAfterItsDelayAndFinishesOnce()
	{
		Bare();
		// Counts 0 to 100 over 1 s after a 0.5 s delay, so 1 s of run time is halfway and gives
		// about 50.
		var c = new CountUp(0, 100, 1f, 0.5f);
		int done = 0;
		c.AddOnFinishedAction(() => done++);
		Assert.Equal(0, c.Count());
		c.StartCount();
		Engine.Run(1f);
		Assert.InRange(c.Count(), 49, 51);
		Engine.Run(0.6f);
		Assert.Equal(100, c.Count());
		// Reading the finished count again does not fire the finish action a second time.
		Assert.Equal(100, c.Count());
		Assert.Equal(1, done);
		c.SetCount(200, 0, 1f);   // a finished count restarts at once with the new range
		Engine.Run(0.5f);
		Assert.InRange(c.Count(), 99, 101);
		Time.timeScale = 0f;   // an unscaled count runs while the game is paused
		var u = new CountUp(0, 10, 1f, 0f, true);
		u.StartCount();
		Engine.Run(1.1f);
		// Even with timeScale at 0, the unscaled counter reaches 10 after 1.1 s.
		Assert.Equal(10, u.Count());
	}

	[Fact]
	public void LocalizationReadsTheCsvDatabase()
	{
		Bare();
		var csv = CSVReader.Open("TextAsset/LocalizeDataBase");
		var header = csv.Read();
		Assert.Equal("Key", header[0]);
		Assert.True(header.Count >= 3);
		var row = csv.GetLine(0).Split(',');
		Assert.Equal("Title", row[0]);
		Assert.Null(csv.GetLine(-1));
		// Indexes below 0 or past the last line return null instead of throwing.
		Assert.Null(csv.GetLine(csv.GetLines().Count));
		Application.systemLanguage = SystemLanguage.English;   // the column of the device language
		Assert.Equal("POINTS", Localization.Get("Point"));
		Application.systemLanguage = SystemLanguage.Japanese;
		Assert.Equal("所持ポイント", Localization.Get("Point"));
		// An unknown key or an empty key gives null.
		Assert.Null(Localization.Get("NoSuchKey"));
		Assert.Null(Localization.Get(""));
	}

	[Fact]
	public void TableBaseKeepsDictionaryAndSerializedList()
	{
		var t = new IntTable();
		t.SetTable(new Dictionary<string, int> { ["a"] = 1 });
		t.SetValue("b", 2);
		// Setting an existing key replaces its value, and a missing key reads as default(int), 0.
		t.SetValue("a", 3);
		Assert.Equal(3, t.GetValue("a"));
		Assert.Equal(0, t.GetValue("z"));
		// Apply writes the dictionary into the serialised list, which is the only part the copy is
		// built from.
		t.Apply();
		var copy = new IntTable();   // built from the serialized list, as Unity loads it
		Engine.SetField(copy, "list", Field<List<IntPair>>(t, "list"));
		Assert.Equal(new Dictionary<string, int> { ["a"] = 3, ["b"] = 2 }, copy.GetTable());
		copy.Reset();
		Assert.Empty(copy.GetTable());
	}

	[Fact]
	public void PlayerPrefsUtilityKeepsListsAndDictionaries()
	{
		Bare();
		// A key that was never saved loads as an empty list.
		Assert.Empty(PlayerPrefsUtility.LoadList<string>("prefsList"));
		PlayerPrefsUtility.SaveList("prefsList", new List<string> { "a", "b" });
		PlayerPrefsUtility.SaveDict("dict", new Dictionary<string, int> { ["x"] = 7 });
		// Restart reloads from storage, which shows that the lists and dictionaries were written,
		// not just cached.
		TestSupport.Restart("Lib");
		Assert.Equal(new[] { "a", "b" }, PlayerPrefsUtility.LoadList<string>("prefsList"));
		Assert.Equal(7, PlayerPrefsUtility.LoadDict<string, int>("dict")["x"]);
		var log = Obj("Log").AddComponent<TextMesh>();
		var prefs = Add<PrefsTest>(Obj("Prefs"), "log", log);
		Engine.Step();
		// PrefsTest's first frame loads the two saved entries and prints the count.
		Assert.Equal("Count:2", log.text);
		typeof(PrefsTest).GetMethod("Write", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(prefs, null);
		// Write adds 10000 entries to the saved list: 2 + 10000 = 10002.
		Assert.Equal("Count:10002", log.text);
		Assert.Equal(10002, PlayerPrefsUtility.LoadList<string>("prefsList").Count);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(2)]
	[InlineData(5)]
	[InlineData(7)]
	[InlineData(9)]
	public void RandomVectorKeepsTheChosenAxes(int direction)
	{
		// The same direction is passed as an int and as the enum, and the overload without a
		// direction is expected to fill all three axes (mask 7).
		var cases = new[] {
			(RandomUtility.Vector3Range(1f, 2f, direction), direction),
			(RandomUtility.Vector3Range(1f, 2f, (RandomUtility.Direction)direction), direction),
			(RandomUtility.Vector3Range(1f, 2f), 7) };
		foreach (var (v, axes) in cases)
			for (int i = 0; i < 3; i++)
				if ((axes & (1 << i)) != 0) Assert.InRange(v[i], 1f, 2f);
				else Assert.Equal(0f, v[i]);
	}

	[Fact]
	public void XorshiftFollowsTheXorshift128Sequence()
	{
		var x = new Xorshift(123456789);
		Assert.Equal(3701687786u, x.NextUInt32());
		Assert.Equal(458299110u, x.NextUInt32());
		// Next on a new generator gives the first NextUInt32 value with its top bit dropped:
		// 3701687786 − 2^31 = 1554204138.
		Assert.Equal(1554204138, new Xorshift(123456789).Next());
		// GetRange(1, 5) returns 1 to 4, so the upper bound is exclusive.
		for (int i = 0; i < 200; i++) Assert.InRange(x.GetRange(1, 5), 1, 4);
	}

	[Theory]
	[InlineData(1, 1, 2, true, true)]
	[InlineData(1, 1, 2, false, false)]
	[InlineData(2, 1, 3, false, true)]
	[InlineData(3, 1, 2, true, false)]
	[InlineData(2, 3, 1, true, false)]
	public void BetweenChecksTheRange(int value, int min, int max, bool inclusive, bool expected)
	{
		// Inclusive counts the ends and exclusive does not: 1 is in [1, 2] but not in (1, 2). A
		// reversed range such as min 3, max 1 contains nothing.
		Assert.Equal(expected, MathfExtension.Between(value, min, max, inclusive));
		Assert.Equal(expected, MathfExtension.BetweenInt(value, min, max, inclusive));
	}

	[Fact]
	public void MathfExtensionComputesItsCurves()
	{
		Assert.Equal(3f, MathfExtension.NumericalDistance(-1f, 2f));
		// The result is the positive fractional part: −1.25 − floor(−1.25) = −1.25 + 2 = 0.75.
		Assert.Equal(0.75f, MathfExtension.Surplus(-1.25f));
		// The expected 90 degrees matches the direction from (1, 1) to (1, 3), which points
		// straight up, with z not used.
		Assert.Equal(90f, MathfExtension.AngleFromVector2(Vector2.one, new Vector3(1, 3, 9)), 3);
		Assert.Equal(new[] { 3, 0, 5 }, MathfExtension.NumbersConvertToNumberArray(305));
		// Digits come most significant first, and 0 gives one zero digit instead of an empty
		// array.
		Assert.Equal(new[] { 0 }, MathfExtension.NumbersConvertToNumberArray(0));
		Vector2 a = Vector2.zero, b = Vector2.up, c = Vector2.one, d = Vector2.right;
		Assert.True(MathfExtension.BezierCurve(a, b, c, d, 0f) == a);
		Assert.True(MathfExtension.BezierCurve(a, b, c, d, 1f) == d);
		// A cubic Bezier at t = 0.5 is (a + 3b + 3c + d) / 8: x = (0 + 0 + 3 + 1) / 8 = 0.5 and y
		// = (0 + 3 + 3 + 0) / 8 = 0.75.
		Assert.True(MathfExtension.BezierCurve(a, b, c, d, 0.5f) == new Vector2(0.5f, 0.75f));
		// With start 0, tangents d and end 2d, the Hermite basis at t = 0.5 gives 0.125d + 0.5·2d
		// − 0.125d = d.
		Assert.True(MathfExtension.HermiteCurve(a, d, 2 * d, d, 0.5f) == d);
		// At t = 3 the plain cubic would give −24d; the expected 2d is the end point, so t past 1
		// does not extrapolate.
		Assert.True(MathfExtension.HermiteCurve(a, d, 2 * d, d, 3f) == 2 * d);
	}

	[Fact]
	public void ColourHelpersSetChannelsAndConvert()
	{
		Bare();
		var red = new Color(1f, 0.2f, 0f, 1f);
		// Channels in 0–255 scale down by 255, so 51 becomes 0.2.
		Assert.True(ColorUtility.ConvertingFromVector(new Vector4(255, 51, 0, 255)) == red);
		Assert.True(ColorUtility.NormalizedInspectorColor(255, 51, 0, 255) == red);
		Assert.True(ColorUtility.ColorToVector(red) == new Vector4(255, 51, 0, 255));
		Assert.Equal(red.ToString(), red.ConvertToHexString());
		var image = Image("Image", null);
		image.SetR(0.1f); image.SetG(0.2f); image.SetB(0.3f); image.SetAlpha(0.4f);
		Assert.True(image.color == new Color(0.1f, 0.2f, 0.3f, 0.4f));
		var renderer = Obj("Renderer").AddComponent<MeshRenderer>();
		renderer.sharedMaterial = new Material(Shader.Find("Standard"));
		renderer.SetR(0.5f); renderer.SetG(0.6f); renderer.SetB(0.7f); renderer.SetAlpha(0.8f);
		// On a renderer, the setters change the shared material's colour.
		Assert.True(renderer.sharedMaterial.color == new Color(0.5f, 0.6f, 0.7f, 0.8f));
		var s = Sprite("S");
		image.SetSprite(s);
		Assert.Same(s, image.GetSprite());
	}

	[Fact]
	public void SetPropertyUtilityReportsChanges()
	{
		var c = Color.red;
		// Each setter returns true only when the value changes, and null to null counts as no
		// change.
		Assert.False(SetPropertyUtility.SetColor(ref c, Color.red));
		Assert.True(SetPropertyUtility.SetColor(ref c, Color.blue));
		Assert.True(c == Color.blue);
		var v = 1;
		Assert.False(SetPropertyUtility.SetStruct(ref v, 1));
		Assert.True(SetPropertyUtility.SetStruct(ref v, 2));
		Assert.Equal(2, v);
		string s = null;
		Assert.False(SetPropertyUtility.SetClass(ref s, null));
		Assert.True(SetPropertyUtility.SetClass(ref s, "a"));
		Assert.False(SetPropertyUtility.SetClass(ref s, "a"));
		Assert.True(SetPropertyUtility.SetClass(ref s, null));
		Assert.Null(s);
	}

	[Fact]
	public void SpriteUtilityPicksASpriteByName()
	{
		var dir = Path.Combine(AppContext.BaseDirectory, "Resources", "LibrarySprites");
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(Path.Combine(dir, "a.png"), new byte[0]);
		File.WriteAllBytes(Path.Combine(dir, "b.png"), new byte[0]);
		try
		{
			Assert.Equal("b", SpriteUtility.ResourceLoadFromMultipleSprite("LibrarySprites", "b").name);
			Assert.Null(SpriteUtility.ResourceLoadFromMultipleSprite("LibrarySprites", "c"));
		}
		finally { Directory.Delete(dir, true); }
	}

	[Fact]
	public void DelayMethodRunsTheActionAfterTheWait()
	{
		Bare();
		var mb = Obj("Host").AddComponent<Dummy>();
		string got = "";
		mb.StartCoroutine(mb.DelayMethod(0.5f, () => got += "0"));
		mb.StartCoroutine(mb.DelayMethod(1f, (int a) => got += a, 1));
		mb.StartCoroutine(mb.DelayMethod(1f, (int a, string b) => got += a + b, 2, "x"));
		Engine.Run(0.45f);
		Assert.Equal("", got);
		Engine.Run(0.1f);
		Assert.Equal("0", got);
		Engine.Run(0.5f);
		Assert.Equal("012x", got);
	}

	// TransitionControl passes the button's state to its TransitionCustom entries, shown by colour, sprite or trigger.
	[Theory]
	[InlineData(Transition.ColorTint)]
	[InlineData(Transition.SpriteSwap)]
	[InlineData(Transition.Animation)]
	public void TransitionCustomShowsTheButtonState(Transition kind)
	{
		Bare();
		EventSystem();
		var canvas = Canvas("Canvas");
		var button = Button("Button", canvas.transform, 0, 0, 200, 100);
		var look = Image("Normal", button.transform, 0, 0, 200, 100);
		look.raycastTarget = false;
		var animator = look.gameObject.AddComponent<Animator>();
		animator.runtimeAnimatorController = new RuntimeAnimatorController();
		var custom = look.gameObject.AddComponent<TransitionCustom>();
		// One TransitionCustom on the child image; the sprite state matters only for SpriteSwap.
		custom.transitionState = new TransitionState { transition = kind, targetGraphic = look,
			spriteState = new SpriteState { highlightedSprite = Sprite("Highlighted"), pressedSprite = Sprite("Pressed"), disabledSprite = Sprite("Disabled") } };
		// TransitionControl gets the button and the list of custom transitions through its private
		// fields.
		Add<TransitionControl>(button.gameObject, "m_Selectable", button, "m_Transition", new List<TransitionCustom> { custom });
		var colors = ColorBlock.defaultColorBlock;
		var states = new[] { "Normal", "Highlighted", "Pressed", "Disabled" };
		var tints = new[] { colors.normalColor, colors.highlightedColor, colors.pressedColor, colors.disabledColor };
		// Reads the state as each kind shows it: the tint is found in the default ColorBlock, the
		// sprite by its name, and the animation by the triggers set so far.
		string Shown() => kind == Transition.ColorTint ? states[Array.FindIndex(tints, t => t == look.color)]
			: kind == Transition.SpriteSwap ? look.overrideSprite.name : string.Join(",", animator.triggers);
		Engine.Step();
		Assert.Equal("Normal", Shown());
		Engine.PointerMove(Centre); Engine.Step();
		Assert.Equal("Highlighted", Shown());
		Engine.PointerDown(Centre); Engine.Step();
		Assert.Equal("Pressed", Shown());
		Engine.PointerUp(); Engine.Step();
		// Releasing the pointer over the button goes back to highlighted, not to normal.
		Assert.Equal("Highlighted", Shown());
		Program.Tap(Vector2.zero);   // pressing elsewhere takes the selection away
		Assert.Equal("Normal", Shown());
		button.interactable = false;
		Engine.Step();
		Assert.Equal("Disabled", Shown());
		button.interactable = true;
		Engine.Step();
		Assert.Equal("Normal", Shown());
		TestSupport.AssertClean();
	}

	[Fact]
	public void TweensDriveTextAndVector()
	{
		Bare();
		var text = Text("Text", null);
		// Counts the text from 0 to 10 over 1 s with no delay, so it shows "5" halfway.
		uTweenText.Begin(text, 0, 10, 1f, 0f);
		var v = uTweenVector3.Begin(Obj("Vector"), Vector3.zero, new Vector3(2, 4, 0), 1f, 0.5f);
		Engine.Run(0.5f);
		Assert.Equal("5", text.text);
		// The vector tween starts 0.5 s late, so it has not moved yet.
		Assert.True(v.value == Vector3.zero);
		Engine.Run(0.5f);
		Assert.Equal("10", text.text);
		// At 1 s the vector is halfway, so y is about 2 of 4.
		Assert.InRange(v.value.y, 1.9f, 2.1f);
		Engine.Run(0.6f);
		Assert.True(v.value == new Vector3(2, 4, 0));
		// The finished tween disables itself.
		Assert.False(v.enabled);
		var jump = uTweenText.Begin(text, 3, 7, 0f, 0f);
		Assert.Equal("7", text.text);
		// A zero-length tween jumps to its end value and disables itself at once.
		Assert.False(jump.enabled);
	}

	[Fact]
	public void CheckHitUiFindsTaggedUiAndDragObjectFollowsThePointer()
	{
		Bare();
		EventSystem();
		var canvas = Canvas("Canvas");
		var back = Image("Back", canvas.transform, 0, 0, 400, 400);
		back.tag = "Panel";
		var front = Image("Front", canvas.transform, 0, 0, 100, 100);
		front.tag = "Card";
		front.gameObject.AddComponent<uDragObject>();
		Engine.PointerMove(Centre); Engine.Step();
		// IsTouch returns the topmost hit whose tag is in the list. Front is the later sibling and
		// sits over Back, so it wins when both tags are allowed.
		Assert.Same(front.gameObject, CheckHitUi.IsTouch("Panel", "Card"));
		Assert.Same(back.gameObject, CheckHitUi.IsTouch("Panel"));
		Assert.Null(CheckHitUi.IsTouch("Other"));
		Engine.PointerDown(Centre); Engine.Step();
		Engine.PointerMove(Centre + new Vector2(30, 0)); Engine.Step();
		Engine.PointerMove(Centre + new Vector2(50, 10)); Engine.Step();
		Engine.PointerUp(); Engine.Step();
		// The drag moves Front by the pointer's total movement of (50, 10).
		Assert.True(front.transform.localPosition == new Vector3(50, 10, 0));
		Assert.True(back.transform.localPosition == Vector3.zero);
	}

	[Fact]
	public void DelayManagerCallsBackLaterAcrossSceneLoads()
	{
		Bare();
		var manager = Obj("DelayManager").AddComponent<DelayManager>();
		// A second DelayManager that is gone after the scene load, while the first keeps its
		// timers running.
		var copy = Obj("DelayManager2").AddComponent<DelayManager>();
		int n = 0;
		var e = new UnityEvent();
		e.AddListener(() => n += 10);
		manager.Delay(() => n++, 0.5f);
		manager.Delay(e, 1f);
		Engine.LoadScene("Lib");
		Engine.Run(0.45f);
		Assert.True(copy == null);
		Assert.Equal(0, n);
		Engine.Run(0.1f);
		Assert.Equal(1, n);
		Engine.Run(0.5f);
		// The 0.5 s action adds 1, and the event at 1 s adds 10: total 11.
		Assert.Equal(11, n);
		TestSupport.AssertClean();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void FlashFadesToTheColourAndBackOrCutsAtHalf(bool half)
	{
		Bare();
		var fade = Obj("FadeManager").AddComponent<FadeManager>();
		RawImage raw = null;
		Color shown = default;
		int dropped = 0;
		// Flashes red with a 0.5 s fade and a 0.2 s hold; the action saves the overlay image and
		// its colour.
		fade.Flash(Color.red, 0.5f, () => { raw = GameObject.Find("FadeObject").GetComponent<RawImage>(); shown = raw.color; }, 0.2f, half);
		fade.Flash(Color.blue, 0.1f, () => dropped++);   // dropped: a flash is running
		Assert.True(fade.isFading);
		Engine.Run(0.6f);
		// At 0.6 s the action has not yet run.
		Assert.Null(raw);
		Engine.Run(0.2f);
		// The action sees the full red overlay: red 1, green 0, alpha near 1.
		Assert.True(shown.r == 1f && shown.g == 0f && shown.a > 0.9f);   // the action runs at the colour
		Assert.Equal(!half, fade.isFading);
		// With half set, the flash ends at the colour and the overlay is hidden at once; otherwise
		// it is still fading back.
		Assert.Equal(!half, raw.transform.parent.gameObject.activeSelf);
		Engine.Run(0.6f);
		Assert.False(fade.isFading);
		Assert.False(raw.transform.parent.gameObject.activeSelf);
		// The second Flash was ignored, so its action never ran, even after the first flash ended.
		Assert.Equal(0, dropped);
		TestSupport.AssertClean();
	}

	[Fact]
	public void BackKeyRunsItsActionUnlessFading()
	{
		Bare();
		Managers();
		int n = 0;
		BackKey.Instance.SetBackKeyAction(() => n++);
		Engine.PressKey(KeyCode.Escape); Engine.Step();
		Assert.Equal(1, n);
		FadeManager.Instance.Flash(Color.white, 0.5f);
		Engine.PressKey(KeyCode.Escape); Engine.Step();
		// Escape is ignored while a fade is running.
		Assert.Equal(1, n);
		Engine.Run(1.2f);
		BackKey.Instance.SetBackKeyAction(() => n += 10);
		Engine.PressKey(KeyCode.Escape); Engine.Step();
		// SetBackKeyAction replaces the action: only 10 is added.
		Assert.Equal(11, n);
		BackKey.Instance.RemoveBackKeyAction();
		Engine.PressKey(KeyCode.Escape); Engine.Step();
		Assert.Equal(11, n);
	}

	[Fact]
	public void TitlePointViewCountsUpToTheNewTotal()
	{
		TestSupport.Launch();
		var text = GameObject.Find("PointText").GetComponent<Text>();
		Assert.Equal("10000", text.text);
		// Adds 500 points over 1 s with no delay; the total is saved before the display finishes
		// counting.
		text.GetComponent<PossesionPointView>().SetValue(500, 1f, 0f);
		Assert.Equal(10500, SaveLoad.GetPlayerData().havePoints);   // stored at once
		Engine.Run(0.5f);
		// Halfway through, the display is between the old and new totals.
		Assert.InRange(int.Parse(text.text), 10100, 10400);
		Engine.Run(0.6f);
		Assert.Equal("10500", text.text);
	}

	[Fact]
	public void TestDialogShowsAndTurnsItsCircle()
	{
		Bare();
		var circle = Obj("Circle");
		var dialog = Add<TestDialog>(Obj("Dialog"), "circle", circle);
		Engine.Step();
		Assert.False(circle.activeSelf);
		dialog.Show();
		Engine.Run(1f);
		Assert.True(circle.activeSelf);
		// After 1 s of showing, the circle has turned about 45 degrees.
		Assert.InRange(circle.transform.eulerAngles.z, 44f, 46f);
		dialog.Hide();
		Assert.False(circle.activeSelf);
		Obj("Lock").AddComponent<LockButton>().SelectLock();   // an empty click handler (the title binds it on each sword lock)
	}

	[Fact]
	public void DrawBoundsRemovesItselfWithoutACollider()
	{
		Bare();
		var bare = Obj("Bare").AddComponent<DrawBounds>();
		var cube = Cube("Cube").AddComponent<DrawBounds>();
		Engine.Run(0.1f);
		// A DrawBounds on an object without a collider removes itself; the cube primitive has one,
		// so it stays.
		Assert.True(bare == null);
		Assert.False(cube == null);
	}

	// The title map's signboard (LocalizeMaterial) takes the texture of the language the first launch chose.
	[Theory]
	[InlineData(SystemLanguage.Japanese, "SignboardJP")]
	[InlineData(SystemLanguage.English, "SignboardEN")]
	public void LocalizeMaterialSetsTheLanguageTexture(SystemLanguage language, string expected)
	{
		TestSupport.Launch("Scene_Title", language);
		var loc = Object.FindObjectOfType<LocalizeMaterial>();
		Assert.Equal(expected, loc.Inf[0].Ma.mainTexture.name);
	}

	// Area 3's river (SortingLayer) is drawn in the Water layer.
	[Fact]
	public void SortingLayerSetsEveryRenderer()
	{
		TestSupport.Launch();
		// Area 3 in Challenge mode is the setup whose Scene_Main contains the River object.
		SaveLoad.GetPlayerData().SetAreaNum = 3;
		SaveLoad.GetTempData().gameMode = Scene_Main.GameMode.Challenge;
		Engine.LoadScene("Scene_Main");
		Engine.Step();
		var river = GameObject.Find("River").GetComponent<Renderer>();
		Assert.Equal("Water", river.sortingLayerName);
		Assert.Equal(1, river.sortingOrder);
		river.GetComponent<SortingLayer>().OrderInLayer = 5;
		// Setting OrderInLayer writes straight to the renderer's sortingOrder.
		Assert.Equal(5, river.sortingOrder);
	}

	[Fact]
	public void SaveLoadKeepsItsRules()
	{
		Bare();
		var d = SaveLoad.GetPlayerData();
		Assert.True(SaveLoad.GetSwordPurchaseState(0));
		Assert.False(SaveLoad.GetSwordPurchaseState(4));
		// Sword indexes 0 to 4 are valid, and anything outside that range throws.
		Assert.Throws<Exception>(() => SaveLoad.GetSwordPurchaseState(-1));
		Assert.Throws<Exception>(() => SaveLoad.GetSwordPurchaseState(5));
		d.AddPoint(9999990); d.AddPoint(20);
		// Points are capped at 9999999: 9999990 + 20 stops at the cap.
		Assert.Equal(9999999, d.havePoints);
		d.SubPoint(9999000);
		Assert.Equal(999, d.havePoints);
		d.SubPoint(1000);
		// Taking away more than is held floors the points at 0.
		Assert.Equal(0, d.havePoints);
		Assert.True(d.ChallengeScoreUpdateCheck(100));
		// Only a strictly higher score counts as a new challenge best.
		Assert.False(d.ChallengeScoreUpdateCheck(100));
		Assert.True(d.ChallengeScoreUpdateCheck(101));
		d.SyncVersionCode(5);
		Assert.Equal(5, d.versionCode);
		// Without an argument, the version code becomes FirstStartUp.versionCode.
		d.SyncVersionCode();
		Assert.Equal(FirstStartUp.versionCode, d.versionCode);
		d.SetAreaIgnoreCount(2, 10); d.SetAreaIgnoreCount(2, 20);
		// Setting area 2 to 10 and then to 20 leaves 10.
		Assert.Equal(10, d.Ignorecount[2]);
		d.AddPoint(5);
		SaveLoad.Save();
		SaveLoad.Load();   // the challenge best survives a reload
		Assert.False(SaveLoad.GetPlayerData().ChallengeScoreUpdateCheck(101));
		SaveLoad.Reset();
		SaveLoad.GetPlayerData().AddPoint(7);
		SaveLoad.Load();   // Reset saved the defaults
		Assert.Equal(0, SaveLoad.GetPlayerData().havePoints);
		// Reset restores the defaults of 0 points and an area 2 ignore count of 1000, and saves
		// them, so Load drops the 7 points added after it.
		Assert.Equal(1000, SaveLoad.GetPlayerData().Ignorecount[2]);
	}

	// ---- components the main scene places ----

	static Scene_Main LaunchMain()
	{
		// Starts the game straight in Scene_Main and returns its controller.
		TestSupport.Launch("Scene_Main");
		return Object.FindObjectOfType<Scene_Main>();
	}

	[Fact]
	public void CameraFollowsItsTarget()
	{
		LaunchMain();
		var target = Field<Transform>(Object.FindObjectOfType<CameraMove>(), "target");
		// Moves the target's parent, so the target moves with it.
		target.parent.position += new Vector3(0, 0, 5);
		Engine.Step();
		// After one frame the camera is exactly at the target.
		Assert.True(Camera.main.transform.position == target.position);
	}

	[Fact]
	public void SkillEffectSlidesInWithinARealSecond()
	{
		LaunchMain();
		var skill = GameObject.Find("SkillEffect").GetComponent<SkillEffectMove>();
		// At half time scale the slide still arrives by about 1.05 s of run time.
		Time.timeScale = 0.5f;
		skill.Move();
		Engine.Run(0.5f);
		Assert.True(skill.transform.localPosition.x < 0f);
		Engine.Run(0.55f);
		Assert.Equal(0f, skill.transform.localPosition.x);
	}

	[Fact]
	public void ShaderTimeFeedsTheScrollingMaterials()
	{
		LaunchMain();
		var material = Field<Material[]>(Object.FindObjectOfType<ShederTime>(), "ShaderMaterial")[0];
		float before = material.GetFloat("_ScrollTime");
		Engine.Run(1f);
		// _ScrollTime rises by the elapsed time: about 1 per second.
		Assert.InRange(material.GetFloat("_ScrollTime") - before, 0.99f, 1.01f);
	}

	[Fact]
	public void ScorePopupShowsTheDigitsAndRises()
	{
		LaunchMain();
		var manager = ScorePopupManager.Instance;
		var cam = Camera.main.transform;
		// A point 10 units along the camera's forward lies at the screen centre.
		manager.ShowScorePopup(cam.position + cam.forward * 10f, 305);
		var popup = manager.parent.GetChild(manager.parent.childCount - 1);
		Assert.Equal(new[] { "Digit3(Clone)", "Digit0(Clone)", "Digit5(Clone)" },
			new[] { popup.GetChild(0).name, popup.GetChild(1).name, popup.GetChild(2).name });
		Assert.True(Near(popup.localPosition, Vector3.zero));   // the screen centre
		Engine.Run(0.55f);
		// In 0.55 s the popup has risen 50 units.
		Assert.True(Near(popup.localPosition, new Vector3(0, 50, 0)));
		var numbers = Field<NumberGlaphicsData>(Field<ScorePopup>(manager, "m_ScorePopup"), "m_NumberData");
		// Asking for digit 10 throws, and the message names the allowed range.
		Assert.Contains("0~9", Assert.ThrowsAny<Exception>(() => numbers.GetUINumber(10)).Message);
		TestSupport.AssertClean();
	}

	[Fact]
	public void ResultCountUpCountsTheScore()
	{
		var main = LaunchMain();
		var count = Field<ResultCountUp>(Field<ResultController>(main, "m_ResultController"), "m_ScoreCountUp");
		count.transform.parent.gameObject.SetActive(true);   // the result window, as ResultController.Show does
		var text = count.GetComponent<Text>();
		count.SetCount(42, 0f, 0f);
		// A zero duration shows the number at once.
		Assert.Equal("42", text.text);
		count.SetCount(200, 1f, 0.5f);
		Engine.Run(1f);
		Assert.InRange(int.Parse(text.text), 90, 110);
		Engine.Run(0.6f);
		Assert.Equal("200", text.text);
	}

	[Fact]
	public void NewScorePopUpSlidesCountsFadesAndGoes()
	{
		var main = LaunchMain();
		var template = Field<NewScorePopUp>(Field<ResultController>(main, "m_ResultController"), "m_PointPopUp");
		template.transform.parent.gameObject.SetActive(true);   // the result window, as ResultController.Show does
		var popup = Object.Instantiate(template);
		popup.transform.SetParent(template.transform.parent, false);
		int done = 0;
		// Counts from 0 to 50 over 1 s after a 0.3 s delay, then calls back once and removes
		// itself.
		popup.Show(0, 50, 1f, 0.3f, () => done++);
		var text = popup.GetComponentInChildren<Text>();
		Engine.Run(0.25f);
		// By 0.25 s the popup has slid in to x 0, but the count has not started.
		Assert.Equal(0f, ((RectTransform)popup.transform).anchoredPosition.x);
		Assert.Equal("0", text.text);
		Engine.Run(1.35f);
		// The finished count shows the gain with a plus sign.
		Assert.Equal("+50", text.text);
		Assert.Equal(1, done);
		Engine.Run(1.6f);
		Assert.True(popup == null);
		TestSupport.AssertClean();
	}

	[Fact]
	public void MissPopupGrowsRisesAndGoes()
	{
		LaunchMain();
		PopManager.Instance.MissPopUp(new Vector3(0, 4.5f, 0));
		var pop = GameObject.Find("MissPop(Clone)").GetComponent<PopObj>();
		Assert.Equal("PopNumber", pop.Number_10.GetComponent<MeshRenderer>().sharedMaterial.name);
		Engine.Run(0.3f);
		Assert.True(pop.transform.localScale.x >= 1.5f);
		Engine.Run(0.3f);
		Assert.True(pop == null);   // gone above y 5
		PopManager.Instance.MissPopUp(Vector3.zero);
		var change = GameObject.Find("MissPop(Clone)").GetComponent<PopNumChange>();
		var mesh = new Mesh();
		// ChangeNum with index 2 puts the mesh on the hundreds digit.
		change.ChangeNum(mesh, 2);
		Assert.Same(mesh, change.GetComponent<PopObj>().Number_100.GetComponent<ParticleSystemRenderer>().mesh);
		change.NoneActive(0);
		// NoneActive(0) hides the ones digit.
		Assert.False(change.GetComponent<PopObj>().Number_1.activeSelf);
		change.Des(0.5f);
		// Des switches off the EffectDestroy component, and the popup is still destroyed after the
		// given 0.5 s.
		Assert.False(change.GetComponent<EffectDestroy>().enabled);
		Engine.Run(0.6f);
		Assert.True(change == null);
		TestSupport.AssertClean();
	}
}
