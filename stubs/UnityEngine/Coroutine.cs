// Stand-in for the Unity engine: coroutines and their yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction {
	internal readonly float m_Seconds;
	public WaitForSeconds(float seconds) { m_Seconds = seconds; }
}

public sealed class Coroutine : YieldInstruction {
	internal static readonly List<Coroutine> s_All = new();
	internal MonoBehaviour m_Owner;
	internal IEnumerator m_Routine;
	internal string m_Method;
	internal bool m_Done;
	int m_ResumeFrame;
	double m_ResumeTime;
	Coroutine m_WaitOn, m_Waiter;

	internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method) {
		if (routine == null) throw new NullReferenceException("routine is null");
		if (!owner.m_GameObject.Live) {
			Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
			return null;
		}
		var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_Method = method };
		s_All.Add(c);
		c.Advance();
		return c;
	}

	internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match) {
		foreach (var c in s_All) if (c.m_Owner == (object)owner && !c.m_Done && match(c)) c.m_Done = true;
	}

	// Runs the routine until it yields something to wait for, or ends.
	void Advance() {
		while (!m_Done) {
			object y;
			try {
				if (!m_Routine.MoveNext()) { Finish(); return; }
				y = m_Routine.Current;
			} catch (Exception e) { Debug.LogException(e); Finish(); return; }
			if (m_Done) return;
			m_ResumeFrame = Time.frameCount + 1;
			m_ResumeTime = 0;
			// Any other yielded value just resumes in the next frame's coroutine phase after
			// Update, whereas Unity resumes WaitForEndOfFrame at the frame's end and
			// WaitForFixedUpdate after the physics step.
			Coroutine child = y as Coroutine;
			if (y is IEnumerator e2) child = Start(m_Owner, e2, null);
			else if (y is WaitForSeconds w) m_ResumeTime = Time.s_Time + w.m_Seconds;
			if (child == null || child.m_Done) {
				if (child != null || y is IEnumerator) continue;
				return;
			}
			m_WaitOn = child; child.m_Waiter = this;
			return;
		}
	}

	void Finish() {
		m_Done = true;
		var w = m_Waiter;
		if (w != null && !w.m_Done && w.m_WaitOn == this) { w.m_WaitOn = null; w.Advance(); }
	}

	// One pass of the frame's coroutine phase.
	internal static void Tick() {
		foreach (var c in s_All.ToArray()) {
			if (c.m_Done || c.m_WaitOn != null) continue;
			if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.Live) { c.m_Done = true; continue; }
			if (Time.frameCount >= c.m_ResumeFrame && Time.s_Time >= c.m_ResumeTime) c.Advance();
		}
		s_All.RemoveAll(c => c.m_Done);
	}
}
