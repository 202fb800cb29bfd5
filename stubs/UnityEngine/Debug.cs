// Stand-in for the Unity engine: Debug (log lines on standard output; errors and exceptions counted in Engine).
using System;

namespace UnityEngine;

public static class Debug {
	static string Text(object m) => m?.ToString() ?? "Null";
	public static void Log(object message) => Console.WriteLine(Text(message));
	public static void LogWarning(object message) => Console.WriteLine("Warning: " + Text(message));
	public static void LogError(object message) { Engine.ErrorCount++; Console.WriteLine("Error: " + Text(message)); }
	public static void LogException(Exception exception) { Engine.ExceptionCount++; Console.WriteLine("Exception: " + exception); }
}
