/*
 * Passes log messages straight through to Unity's Debug.Log.
 */
using UnityEngine;

public class Util {
	public static void Log(string message)
	{
		Debug.Log(message);
	}
}
