// Stand-in helper for the ad, dialog, sharing and sign-in SDKs: every stand-in call is logged here and with Debug.Log.
using System.Collections.Generic;
using UnityEngine;

public static class SdkLog
{
	// Every logged call, oldest first (tests may read or clear it).
	public static readonly List<string> Calls = new List<string>();

	public static void Log(string line)
	{
		Calls.Add(line);
		Debug.Log(line);
	}
}
