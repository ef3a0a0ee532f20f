using System;
using UnityEngine;

/// <summary>
/// The game's log calls, handed on to the engine's Debug log.
/// </summary>
public static class Logger
{
	public static void log(string message)
	{
		Debug.Log(message);
	}

	public static void logWarning(string message)
	{
		Debug.LogWarning(message);
	}

	public static void logError(string message)
	{
		Debug.LogError(message);
	}

	public static void logException(Exception e)
	{
		Debug.LogException(e);
	}
}
