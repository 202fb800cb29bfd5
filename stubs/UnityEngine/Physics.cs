// Stand-in for the Unity engine: plain physics (Rigidbody integration, collider bounds, trigger enter; no collision response).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine {
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	public class Rigidbody : Component {
		Vector3 m_Velocity, m_AngularVelocity, m_DeltaV, m_Accel, m_DeltaW, m_AngAccel;  // pending until the next step
		bool m_Sleeping;
		public bool useGravity = true, isKinematic;
		public float mass = 1f, drag = 0f, angularDrag = 0.05f, maxAngularVelocity = 7f;
		public RigidbodyConstraints constraints;

		// Setting a non-zero velocity wakes the body, as in Unity.
		public Vector3 velocity { get { return m_Velocity; } set { m_Velocity = value; if (value != Vector3.zero) m_Sleeping = false; } }
		public Vector3 angularVelocity { get { return m_AngularVelocity; } set { m_AngularVelocity = value; if (value != Vector3.zero) m_Sleeping = false; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(ref m_DeltaV, ref m_Accel, force, mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Add(ref m_DeltaW, ref m_AngAccel, torque, mode); }
		void Add(ref Vector3 dv, ref Vector3 acc, Vector3 f, ForceMode mode) {
			switch (mode) {
				case ForceMode.Force: acc += f / mass; break;
				case ForceMode.Acceleration: acc += f; break;
				case ForceMode.Impulse: dv += f / mass; break;
				default: dv += f; break;
			}
			m_Sleeping = false;
		}

		public void Sleep() { m_Sleeping = true; m_Velocity = m_AngularVelocity = m_DeltaV = m_Accel = m_DeltaW = m_AngAccel = Vector3.zero; }
		public void WakeUp() { m_Sleeping = false; }
		public bool IsSleeping() { return m_Sleeping; }

		internal void Integrate(float dt) {
			// A body here sleeps only after Sleep() is called. Unity also puts a body to sleep on
			// its own once it slows below the sleep threshold.
			if (isKinematic || m_Sleeping) { m_DeltaV = m_Accel = m_DeltaW = m_AngAccel = Vector3.zero; return; }
			var v = m_Velocity + m_DeltaV + (m_Accel + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			var w = m_AngularVelocity + m_DeltaW + m_AngAccel * dt;
			m_DeltaV = m_Accel = m_DeltaW = m_AngAccel = Vector3.zero;
			v *= Mathf.Clamp01(1f - drag * dt);
			w = Vector3.ClampMagnitude(w * Mathf.Clamp01(1f - angularDrag * dt), maxAngularVelocity);
			var c = constraints;   // frozen axes (world) keep their position / rotation
			if ((c & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((c & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((c & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((c & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			m_Velocity = v; m_AngularVelocity = w;
			if (v != Vector3.zero) transform.position = transform.position + v * dt;
			if (w != Vector3.zero) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * transform.rotation;
		}
	}

	public class Collider : Component {
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }
		// Rendered shapes: the world bounds of the renderer's mesh (a point at the position without one).
		public virtual Bounds bounds {
			// Sphere, Capsule and Mesh colliders take their bounds from the renderer, so a radius
			// or height has no effect. Unity's Collider.bounds follows the collider's own shape.
			get { var r = GetComponent<Renderer>(); return r != null ? r.bounds : new Bounds(transform.position, Vector3.zero); }
		}
		// The Rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody {
			get {
				for (var t = transform; t != null; t = t.parent) { var r = t.GetComponent<Rigidbody>(); if (r != null) return r; }
				return null;
			}
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero, size = Vector3.one;   // local space
		public override Bounds bounds { get { return Renderer.WorldBounds(transform, new Bounds(center, size)); } }
	}
	public class SphereCollider : Collider { }
	public class CapsuleCollider : Collider { }
	public class MeshCollider : Collider { }

	public class Joint : Component { public Rigidbody connectedBody { get; set; } }
	public class FixedJoint : Joint { }

	public static class Physics {
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		sealed class PairComparer : IEqualityComparer<(Collider, Collider)> {
			public bool Equals((Collider, Collider) a, (Collider, Collider) b) {
				return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2) || ReferenceEquals(a.Item1, b.Item2) && ReferenceEquals(a.Item2, b.Item1);
			}
			public int GetHashCode((Collider, Collider) p) { return RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2); }
		}
		static HashSet<(Collider, Collider)> s_Overlaps = new HashSet<(Collider, Collider)>(new PairComparer());
		static Physics() { Engine.OnReset += () => s_Overlaps.Clear(); }

		// Once a frame: move the bodies, then send OnTriggerEnter for trigger pairs that begin to overlap.
		internal static void Simulate(float dt) {
			var cols = new List<(Collider c, Bounds b, Rigidbody rb)>();
			foreach (var go in Engine.Objects) {
				if (!go.activeInHierarchy) continue;
				foreach (var rb in go.GetComponents<Rigidbody>()) rb.Integrate(dt);
			}
			foreach (var go in Engine.Objects) {
				if (!go.activeInHierarchy) continue;
				foreach (var c in go.GetComponents<Collider>()) if (c.enabled) cols.Add((c, c.bounds, c.attachedRigidbody));
			}
			var now = new HashSet<(Collider, Collider)>(new PairComparer());
			var enter = new List<(Collider, Collider)>();
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++) {
					var a = cols[i]; var b = cols[j];
					if (!a.c.isTrigger && !b.c.isTrigger || a.rb == null && b.rb == null || ReferenceEquals(a.rb, b.rb)) continue;
					if (!a.b.Intersects(b.b)) continue;
					now.Add((a.c, b.c));
					if (!s_Overlaps.Contains((a.c, b.c))) enter.Add((a.c, b.c));
				}
			s_Overlaps = now;
			foreach (var (a, b) in enter) {
				// Only the collider's own GameObject gets the message, and only OnTriggerEnter is
				// sent. Unity also messages the attached Rigidbody's GameObject and sends
				// OnTriggerStay and OnTriggerExit.
				if (a.gameObject.activeInHierarchy) a.gameObject.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				if (b.gameObject.activeInHierarchy) b.gameObject.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
