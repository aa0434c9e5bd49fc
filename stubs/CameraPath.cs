// Stand-in for the Camera Path Animator plug-in behind CamManager's action camera: keeps the seek position and the playing flag.
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
	public float position;
	public bool isPlaying;

	public void Seek(float p) => position = p;

	public void Play()
	{
		isPlaying = true;
		Debug.Log("CameraPathAnimator: Play from " + position);
	}
}
