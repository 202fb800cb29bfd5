/*
 * A SliceableObject that reports CalcType.Sub as its calcType.
 */
using UnityEngine;

public class DontSliceObject : SliceableObject {
	protected override CalcType calcType {
		get {
			return CalcType.Sub;
		}
	}
}
