/*
 * Base component with two virtual hooks: handleSlice does nothing and cloneAlternate returns true
 * unless overridden.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractSliceHandler : MonoBehaviour {

	public virtual void handleSlice(GameObject[] results) {}

	public virtual bool cloneAlternate(Dictionary<string, bool> hierarchyPresence) { return true; }
}
