// Stand-in for the phone's vibrator: it only logs the request.
using UnityEngine;

public static class Vibration
{
	public static void Vibrate(long milliseconds)
	{
		Debug.Log("vibrate " + milliseconds + " ms");
	}
}
