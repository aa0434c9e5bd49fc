/*
 * Plays effect clip 3 through the shared BGSoundManager whenever the pointer clicks the UI element
 * this component sits on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonSound : MonoBehaviour,IPointerClickHandler
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void OnPointerClick (PointerEventData pdata)
	{
		BGSoundManager.instance.PlaySound(3);
		
	}
}
