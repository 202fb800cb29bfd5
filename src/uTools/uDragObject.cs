/*
 * Lets a UI element follow the pointer. Each drag event adds the pointer's delta to the target's
 * local position, and the component's own RectTransform is used when no target is assigned.
 */
namespace uTools {
	using UnityEngine;
	using UnityEngine.Events;
	using UnityEngine.EventSystems;

	[AddComponentMenu("uTools/Internal/Drag Object(uTools)")]
	public class uDragObject : MonoBehaviour, IDragHandler {

		public RectTransform target;

		private RectTransform cacheTarget {
			get {
				if (target == null)
				{
					target = GetComponent<RectTransform>();
				}
				return target;
			}
		}
		public void OnDrag (PointerEventData eventData) {
			var _rectTr = cacheTarget;
			_rectTr.localPosition = _rectTr.localPosition + new Vector3(eventData.delta.x, eventData.delta.y, 0f);
		}
	}
}
