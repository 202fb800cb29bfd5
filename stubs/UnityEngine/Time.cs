// Stand-in for the Unity engine: Time (fixed 1/60 s frames driven by Engine.Step).
namespace UnityEngine;

public static class Time {
	internal static double s_Time, s_Unscaled, s_FixedAccum;
	internal static bool s_InFixed;
	static float s_TimeScale = 1f, s_Delta;
	public static float time => (float)s_Time;
	public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
	public static float unscaledTime => (float)s_Unscaled;
	public static float unscaledDeltaTime { get; private set; }
	/// <summary>
	/// This starts at the frame time, whereas Unity's default fixed timestep is 0.02 s.
	/// </summary>
	public static float fixedDeltaTime { get; set; } = Engine.FrameTime;
	public static float timeScale { get => s_TimeScale; set => s_TimeScale = value < 0f ? 0f : value; }
	public static int frameCount { get; private set; }

	internal static void Advance() {
		frameCount++;
		unscaledDeltaTime = Engine.FrameTime;
		s_Unscaled += Engine.FrameTime;
		s_Delta = Engine.FrameTime * s_TimeScale;
		s_Time += s_Delta;
	}
	internal static void Reset() {
		s_Time = s_Unscaled = s_FixedAccum = 0; s_Delta = 0f; s_InFixed = false;
		s_TimeScale = 1f; fixedDeltaTime = Engine.FrameTime; frameCount = 0; unscaledDeltaTime = 0f;
	}
}
