using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Crash and user-log reporting. The reporting service's SDK is not in this build, so the user
/// logs go to the engine log.
/// </summary>
public static class CorgiCrashReport
{
	private static bool ms_isInitialized = false;

	public static void Initialize()
	{
		if (ms_isInitialized)
			return;
		ms_isInitialized = true;
		Debug.Log("[CorgiCrashReport] Initialize");
	}

	public static void HockeyAppUserLog(string tag, string log)
	{
		Debug.Log(tag + " " + log);
	}

	public static void HockeyAppUserLog(string tag, List<string> logs)
	{
		HockeyAppUserLog(tag, string.Join("\n", logs.ToArray()));
	}
}
