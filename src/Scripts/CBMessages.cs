/*
 * Component with empty start and interstitial hooks, so calling showInterstitial has no effect.
 */
using UnityEngine;

public class CBMessages : MonoBehaviour
{
	void Start ()
    {
	}

    public void showInterstitial()
    {
    }
}
