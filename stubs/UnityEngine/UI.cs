// Stand-in for the Unity engine: UnityEngine.UI (Graphic, Image, RawImage, Text, Mask, Selectable, Button, InputField, ScrollRect).
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour {
		[SerializeField] protected Color m_Color = Color.white;
		[SerializeField] bool m_RaycastTarget = true;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
		public virtual bool raycastTarget { get { return m_RaycastTarget; } set { m_RaycastTarget = value; } }
		public RectTransform rectTransform {
			get { var rt = transform as RectTransform; return rt != null ? rt : gameObject.AddComponent<RectTransform>(); }
		}

		// No tween: the colour is applied at once.
		public virtual void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			if (!useAlpha) targetColor.a = color.a;
			// Unity's CrossFadeColor tweens the CanvasRenderer colour and leaves the color
			// property unchanged. This stub overwrites color itself and ignores ignoreTimeScale,
			// so a Selectable's tint replaces the graphic's own colour.
			color = targetColor;
		}
		public virtual void SetNativeSize() { }
	}

	public abstract class MaskableGraphic : Graphic { }

	// Clips its descendants: a raycast at a point outside its rect hits none of them.
	[RequireComponent(typeof(RectTransform))]
	public class Mask : UIBehaviour { }

	public class Image : MaskableGraphic {
		public enum Type { Simple, Sliced, Tiled, Filled }
		[SerializeField] Sprite m_Sprite;
		[NonSerialized] Sprite m_OverrideSprite;
		[SerializeField] Type m_Type = Type.Simple;
		[SerializeField] float m_FillAmount = 1f;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
		public Sprite overrideSprite { get { return m_OverrideSprite == null ? sprite : m_OverrideSprite; } set { m_OverrideSprite = value; } }
		public Type type { get { return m_Type; } set { m_Type = value; } }
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }

		public override void SetNativeSize() {
			Sprite s = overrideSprite;
			if (s == null) return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(s.rect.width, s.rect.height);
		}
	}

	public class RawImage : MaskableGraphic {
		[SerializeField] Texture m_Texture;
		[SerializeField] Rect m_UVRect = new Rect(0f, 0f, 1f, 1f);
		public Texture texture { get { return m_Texture; } set { m_Texture = value; } }

		public override void SetNativeSize() {
			if (m_Texture == null) return;
			rectTransform.anchorMax = rectTransform.anchorMin;
			rectTransform.sizeDelta = new Vector2(m_Texture.width * m_UVRect.width, m_Texture.height * m_UVRect.height);
		}
	}

	public class Text : MaskableGraphic {
		[SerializeField] protected string m_Text = "";
		public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	[Serializable]
	public struct ColorBlock {
		public Color normalColor { get; set; }
		public Color highlightedColor { get; set; }
		public Color pressedColor { get; set; }
		public Color disabledColor { get; set; }
		public float colorMultiplier { get; set; }
		public float fadeDuration { get; set; }
		public static ColorBlock defaultColorBlock {
			get {
				return new ColorBlock {
					normalColor = new Color(1f, 1f, 1f, 1f),
					highlightedColor = new Color(245f / 255f, 245f / 255f, 245f / 255f, 1f),
					pressedColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 1f),
					disabledColor = new Color(200f / 255f, 200f / 255f, 200f / 255f, 128f / 255f),
					colorMultiplier = 1f, fadeDuration = 0.1f };
			}
		}
	}

	[Serializable]
	public struct SpriteState {
		public Sprite highlightedSprite { get; set; }
		public Sprite pressedSprite { get; set; }
		public Sprite disabledSprite { get; set; }
	}

	[Serializable]
	public class AnimationTriggers {
		public string normalTrigger { get; set; } = "Normal";
		public string highlightedTrigger { get; set; } = "Highlighted";
		public string pressedTrigger { get; set; } = "Pressed";
		public string disabledTrigger { get; set; } = "Disabled";
	}

	// Unity 4.6's Selectable: pointer/selection flags give the state, the transition shows it on targetGraphic/image/animator.
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler {
		public enum Transition { None, ColorTint, SpriteSwap, Animation }
		protected enum SelectionState { Normal, Highlighted, Pressed, Disabled }

		[SerializeField] Transition m_Transition = Transition.ColorTint;
		[SerializeField] ColorBlock m_Colors = ColorBlock.defaultColorBlock;
		[SerializeField] SpriteState m_SpriteState;
		[SerializeField] AnimationTriggers m_AnimationTriggers = new AnimationTriggers();
		[SerializeField] bool m_Interactable = true;
		[SerializeField] Graphic m_TargetGraphic;
		SelectionState m_CurrentSelectionState;

		bool isPointerInside { get; set; }
		bool isPointerDown { get; set; }
		bool hasSelection { get; set; }

		public Transition transition { get { return m_Transition; } set { m_Transition = value; OnSetProperty(); } }
		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; OnSetProperty(); } }
		public Image image { get { return m_TargetGraphic as Image; } set { m_TargetGraphic = value; } }
		public Animator animator { get { return GetComponent<Animator>(); } }
		public bool interactable {
			get { return m_Interactable; }
			set {
				if (m_Interactable == value) return;
				m_Interactable = value;
				var es = EventSystem.current;
				if (!value && es != null && es.currentSelectedGameObject == gameObject) es.SetSelectedGameObject(null);
				OnSetProperty();
			}
		}

		/// <summary>
		/// Unity also returns false when an enclosing CanvasGroup disallows interaction. This stub
		/// reads only the interactable flag, so CanvasGroups never disable a Selectable here.
		/// </summary>
		public virtual bool IsInteractable() { return m_Interactable; }
		void OnSetProperty() { InternalEvaluateAndTransitionToSelectionState(false); }

		protected override void OnEnable() {
			base.OnEnable();
			m_CurrentSelectionState = hasSelection ? SelectionState.Highlighted : SelectionState.Normal;
			InternalEvaluateAndTransitionToSelectionState(true);
		}
		protected override void OnDisable() { InstantClearState(); base.OnDisable(); }

		protected virtual void InstantClearState() {
			isPointerInside = isPointerDown = hasSelection = false;
			switch (m_Transition) {
				case Transition.ColorTint: StartColorTween(Color.white, true); break;
				case Transition.SpriteSwap: DoSpriteSwap(null); break;
				case Transition.Animation: TriggerAnimation(m_AnimationTriggers.normalTrigger); break;
			}
		}

		protected virtual void DoStateTransition(SelectionState state, bool instant) {
			Color tint; Sprite sprite; string trigger;
			switch (state) {
				case SelectionState.Highlighted: tint = m_Colors.highlightedColor; sprite = m_SpriteState.highlightedSprite; trigger = m_AnimationTriggers.highlightedTrigger; break;
				case SelectionState.Pressed: tint = m_Colors.pressedColor; sprite = m_SpriteState.pressedSprite; trigger = m_AnimationTriggers.pressedTrigger; break;
				case SelectionState.Disabled: tint = m_Colors.disabledColor; sprite = m_SpriteState.disabledSprite; trigger = m_AnimationTriggers.disabledTrigger; break;
				default: tint = m_Colors.normalColor; sprite = null; trigger = m_AnimationTriggers.normalTrigger; break;
			}
			if (!gameObject.activeInHierarchy) return;
			switch (m_Transition) {
				case Transition.ColorTint: StartColorTween(tint * m_Colors.colorMultiplier, instant); break;
				case Transition.SpriteSwap: DoSpriteSwap(sprite); break;
				case Transition.Animation: TriggerAnimation(trigger); break;
			}
		}

		void StartColorTween(Color targetColor, bool instant) {
			if (m_TargetGraphic == null) return;
			m_TargetGraphic.CrossFadeColor(targetColor, instant ? 0f : m_Colors.fadeDuration, true, true);
		}
		void DoSpriteSwap(Sprite newSprite) { if (image != null) image.overrideSprite = newSprite; }
		void TriggerAnimation(string triggername) {
			Animator a = animator;
			if (a == null || !a.isActiveAndEnabled || a.runtimeAnimatorController == null || string.IsNullOrEmpty(triggername)) return;
			a.ResetTrigger(m_AnimationTriggers.normalTrigger);
			a.ResetTrigger(m_AnimationTriggers.pressedTrigger);
			a.ResetTrigger(m_AnimationTriggers.highlightedTrigger);
			a.ResetTrigger(m_AnimationTriggers.disabledTrigger);
			a.SetTrigger(triggername);
		}

		protected bool IsPressed() { return IsActive() && isPointerInside && isPointerDown; }
		protected bool IsHighlighted(BaseEventData eventData) {
			if (!IsActive() || IsPressed()) return false;
			bool selected = hasSelection;
			if (eventData is PointerEventData p)
				selected |= (isPointerDown && !isPointerInside && p.pointerPress == gameObject)
					|| (!isPointerDown && isPointerInside && p.pointerPress == gameObject)
					|| (!isPointerDown && isPointerInside && p.pointerPress == null);
			else selected |= isPointerInside;
			return selected;
		}

		protected void UpdateSelectionState(BaseEventData eventData) {
			if (IsPressed()) m_CurrentSelectionState = SelectionState.Pressed;
			else if (IsHighlighted(eventData)) m_CurrentSelectionState = SelectionState.Highlighted;
			else m_CurrentSelectionState = SelectionState.Normal;
		}
		void EvaluateAndTransitionToSelectionState(BaseEventData eventData) {
			if (!IsActive()) return;
			UpdateSelectionState(eventData);
			InternalEvaluateAndTransitionToSelectionState(false);
		}
		void InternalEvaluateAndTransitionToSelectionState(bool instant) {
			SelectionState state = m_CurrentSelectionState;
			if (IsActive() && !IsInteractable()) state = SelectionState.Disabled;
			DoStateTransition(state, instant);
		}

		public virtual void OnPointerDown(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left) return;
			// Unity selects on pointer down only when the navigation mode is not None. This stub
			// has no navigation, so it selects any interactable Selectable pressed with the left
			// button.
			if (IsInteractable() && EventSystem.current != null) EventSystem.current.SetSelectedGameObject(gameObject, eventData);
			isPointerDown = true;
			EvaluateAndTransitionToSelectionState(eventData);
		}
		public virtual void OnPointerUp(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left) return;
			isPointerDown = false;
			EvaluateAndTransitionToSelectionState(eventData);
		}
		public virtual void OnPointerEnter(PointerEventData eventData) { isPointerInside = true; EvaluateAndTransitionToSelectionState(eventData); }
		public virtual void OnPointerExit(PointerEventData eventData) { isPointerInside = false; EvaluateAndTransitionToSelectionState(eventData); }
		public virtual void OnSelect(BaseEventData eventData) { hasSelection = true; EvaluateAndTransitionToSelectionState(eventData); }
		public virtual void OnDeselect(BaseEventData eventData) { hasSelection = false; EvaluateAndTransitionToSelectionState(eventData); }
	}

	/// <summary>
	/// Unlike Unity's Button, this one has no ISubmitHandler, so a submit event from keyboard or
	/// gamepad never invokes onClick; only a left-button pointer click does.
	/// </summary>
	public class Button : Selectable, IPointerClickHandler {
		[Serializable] public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return m_OnClick; } set { m_OnClick = value; } }

		public virtual void OnPointerClick(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable()) return;
			m_OnClick.Invoke();
		}
	}

	/// <summary>
	/// Unlike Unity's InputField, this stub reads no keyboard or touch input and applies no content
	/// type validation, so the text changes only through the text property. ActivateInputField also
	/// focuses at once, where Unity waits for the next update.
	/// </summary>
	public class InputField : Selectable {
		[Serializable] public class SubmitEvent : UnityEvent<string> { }
		[Serializable] public class OnChangeEvent : UnityEvent<string> { }
		[SerializeField] protected Text m_TextComponent;
		[SerializeField] protected string m_Text = "";
		[SerializeField] int m_CharacterLimit;
		[SerializeField] SubmitEvent m_EndEdit = new SubmitEvent();
		[SerializeField] OnChangeEvent m_OnValueChange = new OnChangeEvent();
		bool m_Focused;

		public int characterLimit { get { return m_CharacterLimit; } set { m_CharacterLimit = Math.Max(0, value); } }
		public string text {
			get { return m_Text; }
			set {
				value = value ?? "";
				if (m_CharacterLimit > 0 && value.Length > m_CharacterLimit) value = value.Substring(0, m_CharacterLimit);
				if (m_Text == value) return;
				m_Text = value;
				if (m_TextComponent != null) m_TextComponent.text = value;
				m_OnValueChange.Invoke(value);
			}
		}

		public void ActivateInputField() { if (IsActive() && IsInteractable()) m_Focused = true; }
		public void DeactivateInputField() {
			if (!m_Focused) return;
			m_Focused = false;
			m_EndEdit.Invoke(m_Text);
		}
		public override void OnSelect(BaseEventData eventData) { base.OnSelect(eventData); ActivateInputField(); }
		public override void OnDeselect(BaseEventData eventData) { DeactivateInputField(); base.OnDeselect(eventData); }
	}

	/// <summary>
	/// Unity's ScrollRect also scrolls with the mouse wheel through IScrollHandler, drives
	/// scrollbars and raises onValueChanged; this stub has none of these.
	/// </summary>
	[RequireComponent(typeof(RectTransform))]
	// Drag moves content.anchoredPosition by the pointer movement (enabled axes); LateUpdate tracks velocity while
	// dragging and, after release, keeps moving the content while velocity decays (inertia). No bounds.
	public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IDragHandler, IEndDragHandler {
		public enum MovementType { Unrestricted, Elastic, Clamped }
		[SerializeField] RectTransform m_Content;
		[SerializeField] bool m_Horizontal = true;
		[SerializeField] bool m_Vertical = true;
		/// <summary>
		/// movementType is never read, so every type moves as Unrestricted, whereas Unity springs
		/// Elastic content back and stops Clamped content at the viewport edges.
		/// </summary>
		[SerializeField] MovementType m_MovementType = MovementType.Elastic;
		[SerializeField] bool m_Inertia = true;
		[SerializeField] float m_DecelerationRate = 0.135f;
		Vector2 m_Velocity, m_PointerStartLocalCursor, m_ContentStartPosition, m_PrevPosition;
		bool m_Dragging;

		public RectTransform content { get { return m_Content; } set { m_Content = value; } }
		public Vector2 velocity { get { return m_Velocity; } set { m_Velocity = value; } }
		protected RectTransform viewRect { get { return transform as RectTransform; } }

		public virtual void OnInitializePotentialDrag(PointerEventData eventData) {
			if (eventData.button == PointerEventData.InputButton.Left) m_Velocity = Vector2.zero;
		}
		public virtual void OnBeginDrag(PointerEventData eventData) {
			if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
			RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out m_PointerStartLocalCursor);
			m_ContentStartPosition = m_Content.anchoredPosition;
			m_Dragging = true;
		}
		public virtual void OnEndDrag(PointerEventData eventData) {
			if (eventData.button == PointerEventData.InputButton.Left) m_Dragging = false;
		}
		public virtual void OnDrag(PointerEventData eventData) {
			if (!m_Dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || m_Content == null) return;
			Vector2 local;
			if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out local)) return;
			SetContentAnchoredPosition(m_ContentStartPosition + (local - m_PointerStartLocalCursor));
		}

		protected virtual void SetContentAnchoredPosition(Vector2 position) {
			Vector2 cur = m_Content.anchoredPosition;
			if (!m_Horizontal) position.x = cur.x;
			if (!m_Vertical) position.y = cur.y;
			if (position != cur) m_Content.anchoredPosition = position;
		}

		protected virtual void LateUpdate() {
			if (m_Content == null) return;
			float dt = Time.unscaledDeltaTime;
			if (dt <= 0f) return;
			if (!m_Dragging && m_Velocity != Vector2.zero) {
				Vector2 position = m_Content.anchoredPosition;
				if (m_Inertia) {
					m_Velocity *= Mathf.Pow(m_DecelerationRate, dt);
					if (Mathf.Abs(m_Velocity.x) < 1f) m_Velocity.x = 0f;
					if (Mathf.Abs(m_Velocity.y) < 1f) m_Velocity.y = 0f;
					position += m_Velocity * dt;
				}
				else m_Velocity = Vector2.zero;
				if (m_Velocity != Vector2.zero) SetContentAnchoredPosition(position);
			}
			if (m_Dragging && m_Inertia)
				m_Velocity = Vector2.Lerp(m_Velocity, (m_Content.anchoredPosition - m_PrevPosition) / dt, dt * 10f);
			m_PrevPosition = m_Content.anchoredPosition;
		}

		protected override void OnEnable() { base.OnEnable(); if (m_Content != null) m_PrevPosition = m_Content.anchoredPosition; }
		protected override void OnDisable() { m_Dragging = false; m_Velocity = Vector2.zero; base.OnDisable(); }
	}
}
