// Stand-in for the Unity engine: Animator (parameters and triggers remembered, no animation runs).
using System.Collections.Generic;

namespace UnityEngine {
	public class RuntimeAnimatorController : Object { }

	// The sets are replaced, never changed in place, since Instantiate's field copy shares them.
	public class Animator : Behaviour {
		public HashSet<string> triggers { get; private set; } = new HashSet<string>();   // set and not yet reset
		Dictionary<string, object> m_Params = new Dictionary<string, object>();
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public float speed { get; set; } = 1f;
		public string playing { get; private set; }   // the state last passed to Play

		public void SetTrigger(string name) { triggers = new HashSet<string>(triggers) { name }; }
		public void ResetTrigger(string name) { var t = new HashSet<string>(triggers); t.Remove(name); triggers = t; }
		void Set(string name, object v) { m_Params = new Dictionary<string, object>(m_Params) { [name] = v }; }
		object Get(string name, object def) { object v; return m_Params.TryGetValue(name, out v) ? v : def; }
		public void SetBool(string name, bool value) { Set(name, value); }
		public bool GetBool(string name) { return (bool)Get(name, false); }
		public void SetFloat(string name, float value) { Set(name, value); }
		public float GetFloat(string name) { return (float)Get(name, 0f); }
		public void SetInteger(string name, int value) { Set(name, value); }
		public int GetInteger(string name) { return (int)Get(name, 0); }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { playing = stateName; }
	}
}
