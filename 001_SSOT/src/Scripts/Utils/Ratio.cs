/*
 * Computes screen width over height minus 0.44 once and caches it; zero means not yet computed, so
 * 1920x1080 gives about 1.338.
 */
using UnityEngine;

public static class Ratio
{
	private static float cur_ratio = 0;

	public static float getCurrentRatio()
	{
		if(cur_ratio != 0) return cur_ratio;

		float screenX = Screen.currentResolution.width;
		float screenY = Screen.currentResolution.height;

		cur_ratio = screenX / screenY - 0.44f;

		Debug.Log("Current ratio = " + cur_ratio);

		return cur_ratio;
	}
}
