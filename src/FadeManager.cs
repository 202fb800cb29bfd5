/*
 * Keeps one scene-surviving overlay canvas with a full-screen RawImage, which it fades to black
 * and back around scene loads or flashes in a given colour. isFading works as a lock: each
 * coroutine exits at once if another fade or flash is running. Loading Scene_Main from another
 * scene holds the screen black until GameStart clears FadeWaiteFlag.
 */
using UnityEngine;  
using UnityEngine.UI;  
using UnityEngine.Events;  
using System.Collections; 

// FadeMngerクラスの定義  
public class FadeManager : SingletonMonoBehaviour<FadeManager>{  
	GameObject black;
	bool m_IsFadeing;
	bool CanvasInsFlg;
	GameObject FadeCanvas;
	RawImage raw;
	bool FadeWaiteFlag;
	float time = 0.1f;
	public bool isFading {  
		get { return m_IsFadeing; }
		private set { m_IsFadeing = value; }
	}

	public void Awake(){
		
		// Instance resolves to the first FadeManager found, so any later copy destroys its own
		// object and only one overlay persists.
		if(this != Instance){
		Destroy (this.gameObject);
		return;
		}

		DontDestroyOnLoad(this.gameObject);

		if(!CanvasInsFlg){
			FadeCanvas = CanvasMake();
			GameObject FadeObj = SetFadeObject();
			raw = FadeObj.GetComponent<RawImage>();
			raw.color = new Color(0f, 0f, 0f, 0f);
			// SetFadeObject anchors the image from 0 to 1. With a zero sizeDelta and position, it
			// stretches to fill the whole canvas.
			raw.transform.parent = FadeCanvas.transform;
			raw.transform.localScale = Vector3.one;
			raw.rectTransform.anchoredPosition = Vector2.zero;
			raw.rectTransform.sizeDelta = Vector2.zero;
			CanvasInsFlg = true;
			// The canvas stays inactive between fades. Because of this, the Pauser added in
			// CanvasMake does not run Start and register until the first fade activates it.
			FadeCanvas.SetActive(false);
		}
	}
 

	// 指定したシーンに切り替える  
	public void LoadLevel(string scene , float interval ){  
		StartCoroutine(TransScene(scene, interval));  
	}  

	// 指定したシーンに切り替える  
	public void LoadLevel(string scene ){  
		// Uses the default interval from the time field, 0.1 s.
		StartCoroutine(TransScene(scene, time));  
	}  

	// フェード待機を解除する  
	public void GameStart(){  
		FadeWaiteFlag = false;
	}  


	private IEnumerator TransScene(string scene, float interval) {  
		// 他のシーンへフェード中の場合は、何もしない  
		if (isFading)  
			yield break;  

		// フェード中にする  
		isFading = true;  

		// 徐々に暗くする  
		FadeCanvas.SetActive(true);
		raw.color = new Color(0f, 0f, 0f, 0f);
		float time = 0f;  
		// Alpha follows elapsed/interval. For example, with an interval of 0.5, halfway gives
		// alpha 0.5. The loop can end below 1, so opacity is set to full afterwards.
		while(time <= interval) {  
			raw.color = new Color(0f, 0f, 0f, Mathf.Lerp(0f, 1f, time / interval));  
			time += Time.deltaTime;  
			yield return 0;  
		}  
		//フェードアウト時にNativeLoad
		raw.color = new Color(0f, 0f, 0f, 1f);  

		// Only on entering Scene_Main from another scene: it shows a native ad and hands GameStart
		// to AdManager as a callback. The loop below keeps the screen black until GameStart is
		// called.
		if (scene == "Scene_Main" &&  Application.loadedLevelName != "Scene_Main") {
			FadeWaiteFlag = true;
			AdManager.Instance.ShowNativeAd(0 , true);
			AdManager.Instance.NativeLoadStart(GameStart);
			}

		while (FadeWaiteFlag) {
			yield return 0;
		}

		// The next loop polls the loaded scene name each frame and starts the fade-in only once it
		// matches the requested scene.
		Application.LoadLevel(scene);


		// シーンが切り替わるまで待つ  
		while(Application.loadedLevelName != scene)  
			yield return 0;  
		// 徐々に明るくする  
		time = 0f;  
		while(time <= interval) {  
			raw.color = new Color(0f, 0f, 0f, Mathf.Lerp(1f, 0f, time / interval));  
			time += Time.deltaTime;  
			yield return 0;  
		}  

		// isFading is cleared only after the canvas is hidden, so a new fade cannot start
		// mid-fade-in.
		FadeCanvas.SetActive(false);

		// フェード終了  
		isFading = false;  

	}  

//指定色でフラッシュする

	public void Flash(Color _color, float _time, UnityAction _act = null, float beforedelay= 0f, bool harfflg = false){
		StartCoroutine(FlashImage(_color, _time , _act, beforedelay, harfflg));  
	}

	/// <summary>
	/// Waits the pre-delay, ramps the given colour's alpha from 0 to 1 over _time, and invokes _act
	/// at full opacity. Unless _harfflg is set, it then ramps back to 0. The incoming colour's own
	/// alpha is ignored.
	/// </summary>
	private IEnumerator FlashImage(Color _color, float _time , UnityAction _act, float _beforedel, bool _harfflg) {  
		// フェード中はスルー
		if (isFading)  
			yield break;  

		// フェード中にする  
		isFading = true;  
		FadeCanvas.SetActive(true);
		raw.color = new Color(0f, 0f, 0f, 0f);
		// WaitForSeconds uses scaled time. During the delay the canvas is active but transparent,
		// and isFading is already set.
		yield return new WaitForSeconds(_beforedel);
		float time = 0f;  
		while(time <= _time) {  
			raw.color = new Color(_color.r, _color.g, _color.b, Mathf.Lerp(0f, 1f, time / _time));  
			time += Time.deltaTime;  
			yield return 0;  
		}  
		if (_act != null) {
			_act.Invoke();  
		}

		// With _harfflg set, the fade-back is skipped, and the canvas is hidden right after the
		// callback by the lines below.
		if (_harfflg) {
			isFading = false;
		}else{
		time = 0f;  
		while(time <= _time) {  
			raw.color = new Color(_color.r, _color.g, _color.b, Mathf.Lerp(1f, 0f, time / _time));  
			time += Time.deltaTime;  
			yield return 0;  
		}  
		FadeCanvas.SetActive(false);
		isFading = false;  
		}
		FadeCanvas.SetActive(false);
		// フェードアウトで終了
		isFading = false;  

	}  









	GameObject SetFadeObject() {  
		black = new GameObject();  
		black.name = "FadeObject";  
		DontDestroyOnLoad(black);
		RectTransform rtRoot = black.AddComponent<RectTransform>();

		rtRoot.anchorMax = new Vector2(1f, 1f);
		rtRoot.anchorMin = new Vector2(0f, 0f);
		rtRoot.anchoredPosition = new Vector2(0f, 0f);


		black.AddComponent<RawImage>();  
		return black;
	}

	/// <summary>
	/// Builds a screen-space overlay canvas with sortingOrder 999, so it draws above canvases of
	/// lower order. It carries a Pauser, so Pause can disable its Canvas and RawImage.
	/// </summary>
	GameObject CanvasMake(){

		GameObject obj;
		obj = new GameObject();
		DontDestroyOnLoad(obj);

		obj.name = "FadeCanvas";
		Canvas canvas = obj.AddComponent<Canvas>();
		obj.AddComponent<CanvasScaler>();
		obj.AddComponent<GraphicRaycaster>();
		obj.AddComponent<Pauser>();

		canvas.renderMode = RenderMode.ScreenSpaceOverlay;
		canvas.sortingOrder = 999;
		canvas.pixelPerfect = false;
		return obj;
	}



}
