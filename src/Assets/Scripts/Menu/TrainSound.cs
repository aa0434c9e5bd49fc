/*
 * Starts the train's running sound, looping, on the AudioSource of its own object.
 */
using UnityEngine;

public class TrainSound : MonoBehaviour
{
	public static TrainSound instance;

	void Awake()
	{
		instance = this;
	}

	public void StartMovingSound()
	{
		AudioSource source = GetComponent<AudioSource>();
		source.loop = true;
		source.Play();
	}
}
