// Scene-building helpers shared by the scene builders (TitleScene, MainScene): what Unity's scene and asset files hold.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Placeholders
{
	// A plain GameObject under parent (null: scene root) at local position pos.
	public static GameObject Obj(string name, Transform parent = null, Vector3 pos = default(Vector3))
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		return go;
	}

	// A screen-space Canvas (1334x750 at the world origin) with a GraphicRaycaster.
	public static Canvas Canvas(string name, int sortingOrder = 0)
	{
		var go = new GameObject(name);
		var rt = go.AddComponent<RectTransform>();
		rt.sizeDelta = new Vector2(Screen.width, Screen.height);
		var c = go.AddComponent<Canvas>();
		c.renderMode = RenderMode.ScreenSpaceOverlay;
		c.sortingOrder = sortingOrder;
		go.AddComponent<CanvasScaler>();
		go.AddComponent<GraphicRaycaster>();
		return c;
	}

	// The scene's EventSystem.
	public static EventSystem EventSystem()
	{
		var go = new GameObject("EventSystem");
		return go.AddComponent<EventSystem>();
	}

	// A UI element (RectTransform) under parent; (x, y) is its offset from the parent's centre, (w, h) its size.
	public static RectTransform UI(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100)
	{
		var go = new GameObject(name);
		var rt = go.AddComponent<RectTransform>();
		if (parent != null) rt.SetParent(parent, false);
		rt.sizeDelta = new Vector2(w, h);
		rt.localPosition = new Vector3(x, y, 0);
		return rt;
	}

	public static Image Image(string name, Transform parent, float x = 0, float y = 0, float w = 100, float h = 100, Sprite sprite = null)
	{
		var img = UI(name, parent, x, y, w, h).gameObject.AddComponent<Image>();
		img.sprite = sprite != null ? sprite : Sprite(name);
		return img;
	}

	public static Text Text(string name, Transform parent, float x = 0, float y = 0, float w = 200, float h = 40, string text = "")
	{
		var t = UI(name, parent, x, y, w, h).gameObject.AddComponent<Text>();
		t.text = text;
		t.raycastTarget = false;
		return t;
	}

	// A Button with an Image (its target graphic); onClick (if any) is added as a listener; label (if any) is a child Text "<name>Label".
	public static Button Button(string name, Transform parent, float x, float y, float w, float h, UnityAction onClick = null, string label = null)
	{
		var img = Image(name, parent, x, y, w, h);
		var b = img.gameObject.AddComponent<Button>();
		b.targetGraphic = img;
		if (onClick != null) b.onClick.AddListener(onClick);
		if (label != null) Text(name + "Label", img.transform, 0, 0, w, h, label);
		return b;
	}

	public static Texture2D Texture(string name, int w = 4, int h = 4)
	{
		var t = new Texture2D(w, h);
		t.name = name;
		return t;
	}

	// A blank sprite of w x h pixels (an Image's SetNativeSize takes that size).
	public static Sprite Sprite(string name, int w = 4, int h = 4)
	{
		var s = UnityEngine.Sprite.Create(Texture(name, w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f));
		s.name = name;
		return s;
	}

	public static AudioClip Clip(string name)
	{
		return AudioClip.Create(name, 44100, 1, 44100, false);
	}

	// A cube (mesh, BoxCollider, MeshRenderer) under parent at local position pos with local scale (default 1).
	public static GameObject Cube(string name, Transform parent = null, Vector3 pos = default(Vector3), Vector3? scale = null)
	{
		var go = GameObject.CreatePrimitive(PrimitiveType.Cube);
		go.name = name;
		if (parent != null) go.transform.SetParent(parent, false);
		go.transform.localPosition = pos;
		go.transform.localScale = scale ?? Vector3.one;
		return go;
	}

	// Adds component T to go and sets the given serialized fields (name, value pairs) with Engine.SetField.
	public static T Add<T>(GameObject go, params object[] fields) where T : Component
	{
		var c = go.AddComponent<T>();
		Set(c, fields);
		return c;
	}

	public static void Set(object target, params object[] fields)
	{
		for (int i = 0; i + 1 < fields.Length; i += 2) Engine.SetField(target, (string)fields[i], fields[i + 1]);
	}

	// ---- the persistent managers (DontDestroyOnLoad singletons); each scene places its own, a later copy removes itself ----

	// Every clip name the scripts play (BGM and SE).
	public static readonly string[] ClipNames = { "TitleBGM_1", "MainBGM_1", "Select", "TaikoSE_1", "GameStart", "Cut", "BombCut", "GrassCat", "WaterHit", "WillCut", "Fire" };

	public static AudioManager AudioManager()
	{
		var go = Obj("AudioManager");
		var bgm = go.AddComponent<AudioSource>();
		var se = go.AddComponent<AudioSource>();
		bgm.playOnAwake = se.playOnAwake = false;
		var clips = new AudioClip[ClipNames.Length];
		for (int i = 0; i < clips.Length; i++) clips[i] = Clip(ClipNames[i]);
		return Add<AudioManager>(go, "m_Clips", clips, "m_BGMSource", bgm, "m_SESource", se);
	}

	// The AdManager with its ids, house-ad textures and the three native-ad views (children, so they survive with it).
	public static AdManager AdManager()
	{
		var go = Obj("AdManager");
		var canvas = Canvas("NativeAdCanvas", 500);
		canvas.transform.SetParent(go.transform, false);
		var views = new NativeAdManager[3];
		for (int i = 0; i < 3; i++)
		{
			var v = UI("NativeAd" + i, canvas.transform, 0, 0, 600, 200);
			var title = Text("NativeAdTitle" + i, v, 0, 60, 560, 40);
			var desc = Text("NativeAdDescription" + i, v, 0, 0, 560, 60);
			var tex = UI("NativeAdTexture" + i, v, -230, -60, 80, 80).gameObject.AddComponent<RawImage>();
			views[i] = Add<NativeAdManager>(v.gameObject, "mAdTitle", title, "mAdDescription", desc, "mAdTex", tex);
			v.gameObject.SetActive(false);
		}
		var ad = go.AddComponent<AdManager>();
		foreach (var f in typeof(AdManager).GetFields())
			if (f.FieldType == typeof(string) && f.GetValue(ad) == null) f.SetValue(ad, f.Name.ToLowerInvariant().Replace('_', '-'));
		Set(ad,
			"mImNativeAdParam", new AdManager.NATIVE_AD_PARAM { mAdObj = views[0] },
			"mImNativeAdParam2", new AdManager.NATIVE_AD_PARAM { mAdObj = views[1] },
			"mImNativeAdParam3", new AdManager.NATIVE_AD_PARAM { mAdObj = views[2] },
			"mNativeHouseAd", new[] { Texture("HouseAd0"), Texture("HouseAd1") },
			"mNativeHouseAdEn", new[] { Texture("HouseAdEn0"), Texture("HouseAdEn1") },
			"chartboostObj", Obj("Chartboost", go.transform));
		return ad;
	}

	// FadeManager, BackKey and DelayManager, each on its own object.
	public static void Managers()
	{
		Obj("FadeManager").AddComponent<FadeManager>();
		Obj("BackKey").AddComponent<BackKey>();
		Obj("DelayManager").AddComponent<DelayManager>();
	}
}
