// Stand-in for the Unity engine: Animator (triggers remembered, no animation runs).
using System.Collections.Generic;

namespace UnityEngine {
	public class RuntimeAnimatorController : Object { }

	// The set is replaced, never changed in place, since Instantiate's field copy shares it.
	public class Animator : Behaviour {
		public HashSet<string> triggers { get; private set; } = new HashSet<string>();   // set and not yet reset
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		public void SetTrigger(string name) { triggers = new HashSet<string>(triggers) { name }; }
		public void ResetTrigger(string name) { var t = new HashSet<string>(triggers); t.Remove(name); triggers = t; }
	}
}
