// Stand-in for the Unity engine: UnityEngine.EventSystems (event system with a mouse input module, UI raycast, pointer/drag events).
using System;
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems {
	public interface IEventSystemHandler { }
	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IInitializePotentialDragHandler : IEventSystemHandler { void OnInitializePotentialDrag(PointerEventData eventData); }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
	public interface ISelectHandler : IEventSystemHandler { void OnSelect(BaseEventData eventData); }
	public interface IDeselectHandler : IEventSystemHandler { void OnDeselect(BaseEventData eventData); }

	public abstract class UIBehaviour : MonoBehaviour {
		protected virtual void Awake() { }
		protected virtual void OnEnable() { }
		protected virtual void Start() { }
		protected virtual void OnDisable() { }
		protected virtual void OnDestroy() { }
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class BaseEventData {
		/// <summary>
		/// The event system passed in is dropped, so this class has no currentInputModule or
		/// selectedObject; Unity's BaseEventData keeps it and exposes both.
		/// </summary>
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData {
		public enum InputButton { Left = 0, Right = 1, Middle = 2 }
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
		public GameObject pointerEnter { get; set; }
		GameObject m_PointerPress;
		public GameObject lastPress { get; private set; }
		public GameObject pointerPress { get { return m_PointerPress; } set { if (m_PointerPress == value) return; lastPress = m_PointerPress; m_PointerPress = value; } }
		public GameObject rawPointerPress { get; set; }
		public GameObject pointerDrag { get; set; }
		public RaycastResult pointerCurrentRaycast { get; set; }
		public RaycastResult pointerPressRaycast { get; set; }
		public List<GameObject> hovered = new List<GameObject>();
		public bool eligibleForClick { get; set; }
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
		public Vector2 pressPosition { get; set; }
		public float clickTime { get; set; }
		public int clickCount { get; set; }
		public bool useDragThreshold { get; set; }
		public bool dragging { get; set; }
		public InputButton button { get; set; }
		public Camera pressEventCamera { get { return pointerPressRaycast.module == null ? null : pointerPressRaycast.module.eventCamera; } }
		public bool IsPointerMoving() { return delta.sqrMagnitude > 0f; }
	}

	public struct RaycastResult {
		public GameObject gameObject;
		public BaseRaycaster module;
		public float index;
		public int depth;
		public int sortingOrder;
		public Vector3 worldPosition;
		public Vector2 screenPosition;
	}

	public abstract class BaseRaycaster : UIBehaviour {
		public virtual Camera eventCamera { get { return null; } }
	}

	public static class ExecuteEvents {
		public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);
		static T Data<T>(BaseEventData d) where T : BaseEventData { return d as T; }
		public static EventFunction<IPointerEnterHandler> pointerEnterHandler = (h, d) => h.OnPointerEnter(Data<PointerEventData>(d));
		public static EventFunction<IPointerExitHandler> pointerExitHandler = (h, d) => h.OnPointerExit(Data<PointerEventData>(d));
		public static EventFunction<IPointerDownHandler> pointerDownHandler = (h, d) => h.OnPointerDown(Data<PointerEventData>(d));
		public static EventFunction<IPointerUpHandler> pointerUpHandler = (h, d) => h.OnPointerUp(Data<PointerEventData>(d));
		public static EventFunction<IPointerClickHandler> pointerClickHandler = (h, d) => h.OnPointerClick(Data<PointerEventData>(d));
		public static EventFunction<IInitializePotentialDragHandler> initializePotentialDrag = (h, d) => h.OnInitializePotentialDrag(Data<PointerEventData>(d));
		public static EventFunction<IBeginDragHandler> beginDragHandler = (h, d) => h.OnBeginDrag(Data<PointerEventData>(d));
		public static EventFunction<IDragHandler> dragHandler = (h, d) => h.OnDrag(Data<PointerEventData>(d));
		public static EventFunction<IEndDragHandler> endDragHandler = (h, d) => h.OnEndDrag(Data<PointerEventData>(d));
		public static EventFunction<ISelectHandler> selectHandler = (h, d) => h.OnSelect(d);
		public static EventFunction<IDeselectHandler> deselectHandler = (h, d) => h.OnDeselect(d);

		// The components of target that take T (enabled behaviours only), as Unity sends to each of them.
		static List<T> Handlers<T>(GameObject target) where T : IEventSystemHandler {
			var list = new List<T>();
			if (target == null || !target.activeInHierarchy) return list;
			foreach (var c in target.GetComponents<Component>())
				if (c is T h && (!(c is Behaviour b) || b.isActiveAndEnabled)) list.Add(h);
			return list;
		}

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) where T : IEventSystemHandler {
			var handlers = Handlers<T>(target);
			foreach (var h in handlers) {
				try { functor(h, eventData); }
				catch (Exception e) { Debug.LogException(e); }
			}
			return handlers.Count > 0;
		}

		public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler { return Handlers<T>(go).Count > 0; }

		public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler {
			if (root == null) return null;
			for (Transform t = root.transform; t != null; t = t.parent)
				if (CanHandleEvent<T>(t.gameObject)) return t.gameObject;
			return null;
		}

		public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction) where T : IEventSystemHandler {
			GameObject go = GetEventHandler<T>(root);
			if (go != null) Execute(go, eventData, callbackFunction);
			return go;
		}
	}

	// The event system and its mouse input module in one: each Update reads Input's mouse button 0 and position.
	public class EventSystem : UIBehaviour {
		static EventSystem s_Current;
		public static EventSystem current { get { return s_Current; } set { s_Current = value; } }

		[SerializeField] int m_DragThreshold = 10;

		GameObject m_CurrentSelected;
		bool m_SelectionGuard;
		PointerEventData m_Pointer;
		readonly List<RaycastResult> m_Hits = new List<RaycastResult>();

		public GameObject currentSelectedGameObject { get { return m_CurrentSelected; } }

		/// <summary>
		/// Current is only the first EventSystem enabled while none is current, and disabling it
		/// leaves current null; Unity keeps a list, so another enabled EventSystem takes over.
		/// </summary>
		protected override void OnEnable() { if (s_Current == null) s_Current = this; }
		protected override void OnDisable() { if (s_Current == this) s_Current = null; }

		public void SetSelectedGameObject(GameObject selected) { SetSelectedGameObject(selected, new BaseEventData(this)); }
		public void SetSelectedGameObject(GameObject selected, BaseEventData pointer) {
			// A nested call from a select or deselect handler is dropped silently here; Unity logs
			// an error for it before returning.
			if (m_SelectionGuard || selected == m_CurrentSelected) return;
			m_SelectionGuard = true;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.deselectHandler);
			m_CurrentSelected = selected;
			ExecuteEvents.Execute(m_CurrentSelected, pointer, ExecuteEvents.selectHandler);
			m_SelectionGuard = false;
		}


		// Active, enabled raycastTarget Graphics under an active, enabled Canvas whose screen rectangle holds the point;
		// front first: higher canvas sortingOrder, then later in the hierarchy.
		public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) {
			// Every Canvas takes part with or without a GraphicRaycaster, leaving module null
			// without one; Unity raycasts only through registered raycasters, which also honour
			// CanvasGroup blocksRaycasts.
			raycastResults.Clear();
			int depth = 0;
			foreach (var go in Engine.Objects)
				if (go.transform.parent == null) Collect(go.transform, null, 0, eventData.position, raycastResults, ref depth);
			raycastResults.Sort((a, b) => a.sortingOrder != b.sortingOrder ? b.sortingOrder.CompareTo(a.sortingOrder) : b.depth.CompareTo(a.depth));
			for (int i = 0; i < raycastResults.Count; i++) { var r = raycastResults[i]; r.index = i; raycastResults[i] = r; }
		}

		static void Collect(Transform t, Canvas canvas, int order, Vector2 point, List<RaycastResult> results, ref int depth) {
			GameObject go = t.gameObject;
			if (!go.activeSelf) return;
			var c = go.GetComponent<Canvas>();
			if (c != null) {
				if (!c.enabled) return;
				if (canvas == null || c.overrideSorting) order = c.sortingOrder;
				canvas = c;
			}
			var mask = go.GetComponent<Mask>();
			if (mask != null && mask.enabled && !RectTransformUtility.RectangleContainsScreenPoint((RectTransform)t, point)) return;
			if (canvas != null) {
				foreach (var g in go.GetComponents<Graphic>()) {
					if (!g.enabled || !g.raycastTarget || !RectTransformUtility.RectangleContainsScreenPoint(g.rectTransform, point)) continue;
					results.Add(new RaycastResult {
						gameObject = go, module = canvas.GetComponent<GraphicRaycaster>(), depth = depth, sortingOrder = order,
						screenPosition = point, worldPosition = t.position });
					break;
				}
			}
			depth++;
			for (int i = 0; i < t.childCount; i++) Collect(t.GetChild(i), canvas, order, point, results, ref depth);
		}

		protected virtual void Update() {
			if (current != this) return;
			// Only the left button is read; Unity's standalone module also handles the right and
			// middle buttons and touches, each with its own pointer data.
			bool down = Input.GetMouseButtonDown(0), up = Input.GetMouseButtonUp(0), held = Input.GetMouseButton(0);
			Vector2 pos = Input.mousePosition;
			var p = m_Pointer;
			if (p == null) { p = m_Pointer = new PointerEventData(this); p.position = pos; }
			else if (!down && !up && !held && pos == p.position) return;
			p.delta = pos - p.position;
			p.position = pos;
			p.button = PointerEventData.InputButton.Left;
			RaycastAll(p, m_Hits);
			p.pointerCurrentRaycast = m_Hits.Count > 0 ? m_Hits[0] : new RaycastResult();
			GameObject over = p.pointerCurrentRaycast.gameObject;
			if (down) Press(p, over);
			if (up) Release(p, over);
			HandlePointerExitAndEnter(p, over);
			if (held && !up) ProcessDrag(p);
		}

		void Press(PointerEventData p, GameObject over) {
			p.eligibleForClick = true;
			p.delta = Vector2.zero;
			p.dragging = false;
			p.useDragThreshold = true;
			p.pressPosition = p.position;
			p.pointerPressRaycast = p.pointerCurrentRaycast;
			if (ExecuteEvents.GetEventHandler<ISelectHandler>(over) != m_CurrentSelected) SetSelectedGameObject(null, p);
			GameObject pressed = ExecuteEvents.ExecuteHierarchy(over, p, ExecuteEvents.pointerDownHandler);
			if (pressed == null) pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
			float time = Time.unscaledTime;
			p.clickCount = pressed != null && pressed == p.lastPress && time - p.clickTime < 0.3f ? p.clickCount + 1 : 1;
			p.clickTime = time;
			p.pointerPress = pressed;
			p.rawPointerPress = over;
			p.pointerDrag = ExecuteEvents.GetEventHandler<IDragHandler>(over);
			if (p.pointerDrag != null) ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.initializePotentialDrag);
		}

		void Release(PointerEventData p, GameObject over) {
			ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerUpHandler);
			GameObject clickHandler = ExecuteEvents.GetEventHandler<IPointerClickHandler>(over);
			if (p.pointerPress != null && p.pointerPress == clickHandler && p.eligibleForClick)
				ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerClickHandler);
			p.eligibleForClick = false;
			p.pointerPress = null;
			p.rawPointerPress = null;
			// No drop event is sent; on releasing a drag Unity first sends OnDrop up the hierarchy
			// from the object under the pointer, then OnEndDrag.
			if (p.pointerDrag != null && p.dragging) ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.endDragHandler);
			p.dragging = false;
			p.pointerDrag = null;
			if (over != p.pointerEnter) { HandlePointerExitAndEnter(p, null); HandlePointerExitAndEnter(p, over); }
		}

		void ProcessDrag(PointerEventData p) {
			if (!p.IsPointerMoving() || p.pointerDrag == null) return;
			if (!p.dragging && (!p.useDragThreshold || (p.pressPosition - p.position).sqrMagnitude >= (float)m_DragThreshold * m_DragThreshold)) {
				ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.beginDragHandler);
				p.dragging = true;
			}
			if (!p.dragging) return;
			if (p.pointerPress != p.pointerDrag) {
				ExecuteEvents.Execute(p.pointerPress, p, ExecuteEvents.pointerUpHandler);
				p.eligibleForClick = false;
				p.pointerPress = null;
				p.rawPointerPress = null;
			}
			ExecuteEvents.Execute(p.pointerDrag, p, ExecuteEvents.dragHandler);
		}

		// Exit to the old target and its ancestors below the common root, enter to the new ones.
		static void HandlePointerExitAndEnter(PointerEventData p, GameObject target) {
			if (target == null || p.pointerEnter == null) {
				foreach (var h in p.hovered.ToArray()) ExecuteEvents.Execute(h, p, ExecuteEvents.pointerExitHandler);
				p.hovered.Clear();
				if (target == null) { p.pointerEnter = null; return; }
			}
			if (p.pointerEnter == target) return;
			Transform common = null;
			if (p.pointerEnter != null)
				for (Transform a = p.pointerEnter.transform; a != null && common == null; a = a.parent)
					for (Transform b = target.transform; b != null; b = b.parent)
						if (a == b) { common = a; break; }
			if (p.pointerEnter != null)
				for (Transform t = p.pointerEnter.transform; t != null && t != common; t = t.parent) {
					ExecuteEvents.Execute(t.gameObject, p, ExecuteEvents.pointerExitHandler);
					p.hovered.Remove(t.gameObject);
				}
			p.pointerEnter = target;
			for (Transform t = target.transform; t != null && t != common; t = t.parent) {
				ExecuteEvents.Execute(t.gameObject, p, ExecuteEvents.pointerEnterHandler);
				p.hovered.Add(t.gameObject);
			}
		}
	}
}
