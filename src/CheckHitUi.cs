/*
 * Raycasts the current mouse position through the UI event system and returns the first hit object
 * tagged with either of two given tags, or null when none matches.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class CheckHitUi : MonoBehaviour
{

	public static GameObject IsTouch (String _tag1 =  "null", String _tag2 =  "null")
	{
		PointerEventData MouseTapPosition = new PointerEventData (EventSystem.current);
		MouseTapPosition.position = Input.mousePosition;
		List<RaycastResult> objects = new List<RaycastResult> ();
		EventSystem.current.RaycastAll (MouseTapPosition, objects);
		foreach (RaycastResult result in objects) 
		{
			// The event system sorts the results front to back, so when overlapping elements both
			// match, the topmost one is returned.
			if (result.gameObject.tag == _tag1 || result.gameObject.tag == _tag2) 
			{
				return result.gameObject;
			}
		}
		return null;
	}
}
