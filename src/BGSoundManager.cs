/*
 * Keeps one persistent audio object across scenes. The first instance becomes the static instance
 * and later copies destroy themselves. The object's AudioSources are split so that index 0 plays
 * background music and index 1 plays one-shot effects.
 */
using UnityEngine;

public	class 	BGSoundManager : MonoBehaviour {
	public AudioSource[] Sources;
	public AudioClip[] BGClip;
	public AudioClip[] SoundClips;
	public static BGSoundManager instance;
	
	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(this.gameObject);
		if(!instance)
		{
			instance = this;
		}
		else
		{
			Destroy(this.gameObject);
		}
	    Sources = GetComponents<AudioSource>();
		Sources[0].Play();	
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void PlaySound(int clip)
	{
		Sources[1].Stop();
		Sources[1].clip = SoundClips[clip];
		Sources[1].Play();
	}
	
	
	public void ChangeBGMusic(int music, bool loop)
	{
		Sources[0].Stop();
		Sources[0].clip = BGClip[music];
		Sources[0].loop = loop;
		Sources[0].Play();
	}
}
