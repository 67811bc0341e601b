// Stand-in for the Bugly crash-report plugin: there is no crash service here, so its calls are logged.
using UnityEngine;

public enum LogSeverity { LogSilent, LogError, LogWarning, LogInfo, LogDebug, LogVerbose }

public static class BuglyAgent
{
	public static void ConfigDebugMode(bool enable)
	{
		Debug.Log("Bugly debug mode: " + enable);
	}

	public static void ConfigDefault(string channel, string version, string user, long delay)
	{
		Debug.Log("Bugly channel: " + channel + ", version: " + version);
	}

	public static void InitWithAppId(string appId)
	{
		Debug.Log("Bugly app id: " + appId);
	}

	public static void EnableExceptionHandler()
	{
		Debug.Log("Bugly exception handler on");
	}

	public static void PrintLog(LogSeverity level, string format, params object[] args)
	{
		Debug.Log("Bugly " + level + ": " + (args.Length == 0 ? format : string.Format(format, args)));
	}
}
