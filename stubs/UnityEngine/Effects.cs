// Stand-in for the Unity engine: ParticleSystem (play state and settings only, no particles) and its renderer.
namespace UnityEngine {
	public class ParticleSystem : Component {
		bool? m_Playing;   // null: untouched, so it plays on awake while its object is active
		bool m_Paused;
		public bool playOnAwake = true, enableEmission = true;

		public bool isPlaying { get { return (m_Playing ?? (playOnAwake && gameObject.activeInHierarchy)) && !m_Paused; } }

		// Like Unity, these act on the child particle systems too unless told not to.
		ParticleSystem[] Targets(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play(bool withChildren = true) { foreach (var p in Targets(withChildren)) { p.m_Playing = true; p.m_Paused = false; } }
		public void Stop(bool withChildren = true) { foreach (var p in Targets(withChildren)) { p.m_Playing = false; p.m_Paused = false; } }
		public void Pause(bool withChildren = true) { foreach (var p in Targets(withChildren)) if (p.isPlaying) p.m_Paused = true; }
	}

	public class ParticleSystemRenderer : Renderer {
		public Mesh mesh { get; set; }
	}
}
