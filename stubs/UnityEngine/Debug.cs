// Stand-in for the Unity engine: Debug (log lines on standard output; errors and exceptions counted in Engine).
using System;

namespace UnityEngine;

public static class Debug {
	static string Text(object m) => m?.ToString() ?? "Null";
	public static void Log(object message) => Console.WriteLine(Text(message));
	public static void Log(object message, Object context) => Log(message);
	public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
	public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
	public static void LogWarning(object message, Object context) => LogWarning(message);
	public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
	public static void LogError(object message) { Engine.ErrorCount++; Console.WriteLine("Error: " + Text(message)); }
	public static void LogError(object message, Object context) => LogError(message);
	public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
	public static void LogException(Exception exception) { Engine.ExceptionCount++; Console.WriteLine("Exception: " + exception); }
	public static void LogException(Exception exception, Object context) => LogException(exception);
	public static void DrawLine(Vector3 start, Vector3 end) { }
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
	public static void DrawRay(Vector3 start, Vector3 dir) { }
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
}
