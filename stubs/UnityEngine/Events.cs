// Stand-in for the Unity engine: UnityEngine.Events (UnityEvent with runtime listeners, UnityAction).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// Listeners are copied (with their targets pointed at the copies) when the owner is instantiated,
	// as Unity copies a prefab's persistent listeners.
	[Serializable]
	public abstract class UnityEventBase {
		internal List<Delegate> m_Calls = new();
		protected void Add(Delegate d) { if (d != null) m_Calls.Add(d); }
		protected void Remove(Delegate d) { m_Calls.Remove(d); }
		internal Delegate[] Calls => m_Calls.ToArray();
	}

	[Serializable]
	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) => Add(call);
		public void RemoveListener(UnityAction call) => Remove(call);
		public void Invoke() { foreach (UnityAction c in Calls) c(); }
	}

	[Serializable]
	public abstract class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) => Add(call);
		public void RemoveListener(UnityAction<T0> call) => Remove(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> c in Calls) c(arg0); }
	}

	[Serializable]
	public abstract class UnityEvent<T0, T1> : UnityEventBase {
		public void AddListener(UnityAction<T0, T1> call) => Add(call);
		public void RemoveListener(UnityAction<T0, T1> call) => Remove(call);
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> c in Calls) c(arg0, arg1); }
	}
}
