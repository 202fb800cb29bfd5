// Stand-in for the Unity engine: Input (one pointer as mouse button 0, keys), fed by Engine.
using System.Collections.Generic;

namespace UnityEngine;

public static class Input {
	internal static readonly Queue<(int kind, Vector2 pos)> s_Events = new();   // 0 move, 1 down, 2 up
	internal static readonly HashSet<KeyCode> s_PendingKeys = new();
	static HashSet<KeyCode> s_Keys = new();
	static bool s_Held, s_Down, s_Up;
	static Vector2 s_Pos;

	public static Vector3 mousePosition => new Vector3(s_Pos.x, s_Pos.y, 0f);
	/// <summary>
	/// Only button 0 is tracked here, so buttons 1 and 2 always read false, unlike Unity, which
	/// reports the right and middle mouse buttons.
	/// </summary>
	public static bool GetMouseButton(int button) => button == 0 && s_Held;
	public static bool GetMouseButtonDown(int button) => button == 0 && s_Down;
	public static bool GetMouseButtonUp(int button) => button == 0 && s_Up;
	/// <summary>
	/// In this stub GetKey and GetKeyDown give the same answer, true only in the frame the key was
	/// queued, unlike Unity, where GetKey stays true for as long as the key is held.
	/// </summary>
	public static bool GetKey(KeyCode key) => s_Keys.Contains(key);
	public static bool GetKeyDown(KeyCode key) => s_Keys.Contains(key);

	// The queued pointer events up to and including the first press or release make this frame's input.
	internal static void BeginFrame() {
		s_Down = s_Up = false;
		while (s_Events.Count > 0) {
			var (kind, pos) = s_Events.Dequeue();
			if (kind == 2) { s_Up = s_Held; s_Held = false; break; }
			s_Pos = pos;
			if (kind == 1) { s_Down = s_Held = true; break; }
		}
		s_Keys = new HashSet<KeyCode>(s_PendingKeys);
		s_PendingKeys.Clear();
	}
	internal static void Reset() {
		s_Events.Clear(); s_PendingKeys.Clear(); s_Keys.Clear();
		s_Held = s_Down = s_Up = false; s_Pos = default;
	}
}

public enum KeyCode {
	None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
	Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
	A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	Delete = 127, UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
	F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
	RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
	Mouse0 = 323, Mouse1, Mouse2
}
