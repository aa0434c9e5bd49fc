/*
 * Slides this object along world x and z every frame at Speed units per second. Movement runs
 * while the "CanMoveAiTrain" preference is 0, and Start sets it to 0. Start also sets collision
 * rules between layers 0, 8 and 10.
 */
using UnityEngine;

public class MoveAiTrain : MonoBehaviour {

	public bool MovingXPlus;
	public bool MovingXMinus;
	public bool MovingZPlus;
	public bool MovingZMinus;
	public float Speed;
	void Start () {
		PlayerPrefs.SetInt("CanMoveAiTrain",0);
		// Layers 8 and 10 ignore layer 0 and each other but still collide within their own layer.
		Physics.IgnoreLayerCollision(0,8,true);
		Physics.IgnoreLayerCollision(8,8,false);
		Physics.IgnoreLayerCollision(8,10,true);
			
		Physics.IgnoreLayerCollision(0,10,true);
		Physics.IgnoreLayerCollision(10,10,false);







	}
	
	// Update is called once per frame
	void Update () {
	
		// MoveTowards steps toward a point 2.5 units away, so each frame moves Speed*deltaTime
		// units, capped at 2.5. Flags add up: XPlus with ZPlus moves diagonally, and opposite
		// flags cancel out.
		if(PlayerPrefs.GetInt("CanMoveAiTrain")==0)
		{
			if(MovingZMinus)
			{
			transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,transform.position.y,transform.position.z-2.5f), Time.deltaTime*Speed);
			}
			if(MovingZPlus)
			{
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x,transform.position.y,transform.position.z+2.5f), Time.deltaTime*Speed);
				
			}
			if(MovingXPlus)
			{
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x+2.5f,transform.position.y,transform.position.z), Time.deltaTime*Speed);
				
			}
			if(MovingXMinus)
			{
				transform.position = Vector3.MoveTowards(transform.position,new Vector3(transform.position.x-2.5f,transform.position.y,transform.position.z), Time.deltaTime*Speed);
				
			}

		}



	}

}
