/*
 * Runs one persistent black screen fader that survives scene loads, where a duplicate copy removes
 * itself. FadeIn tweens the fader's alpha over 0.8 seconds through iTween, which calls ChangeAlpha
 * on each step.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneFader : MonoBehaviour {

	public static SceneFader instance;

	public Image Fader;
	public Text DebugText;

	void Awake(){

		// A later copy, such as one in a newly loaded scene, destroys itself so the first one
		// stays in instance.
		if (instance) {

			Destroy(gameObject);
			return;
			
		}

		instance = this;

		DontDestroyOnLoad(gameObject);

	}

	public void FadeIn(bool fade){
		
		if(fade){
			
			iTween.ValueTo(gameObject, iTween.Hash ("from", 1, "to", 0f, "onupdate", "ChangeAlpha", "time", 0.8f));
			
		}else{
			
			iTween.ValueTo(gameObject, iTween.Hash ("from", 0, "to", 1f, "onupdate", "ChangeAlpha", "time", 0.8f));
			
		}
	}
	
	public void ChangeAlpha(float alpha){
		
		// The colour stays black and only alpha changes, so 1 covers the view and 0 reveals it.
		Fader.color = new Color( 0, 0, 0, alpha);
		
	}


}
