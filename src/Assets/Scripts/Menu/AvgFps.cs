/*
 * Keeps in maxFps the highest frame rate measured over any window of at least one unscaled second.
 */
using UnityEngine;

public class AvgFps : MonoBehaviour
{
	public static float maxFps;
	int frames;
	float elapsed;

	void Update()
	{
		frames++;
		elapsed += Time.unscaledDeltaTime;
		if (elapsed < 1)
			return;
		if (frames / elapsed > maxFps)
			maxFps = frames / elapsed;
		frames = 0;
		elapsed = 0;
	}
}
