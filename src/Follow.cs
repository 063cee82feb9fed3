/*
 * Each physics step places this object at the target's y plus distanceY, and at the target's x
 * plus distanceX when followX is set; z stays the same.
 */
using UnityEngine;

public class Follow : MonoBehaviour {
	public GameObject target;
	public float distanceX = 0.0f;
	public float distanceY = 2.8f;
	public bool followX = true;
	
	void FixedUpdate () {
		Move();
	}
	public void Move () {
		if(followX){
			transform.position = new Vector3(target.transform.position.x + distanceX, target.transform.position.y + distanceY, transform.position.z);	
		}
		else{
			transform.position = new Vector3(transform.position.x, target.transform.position.y + distanceY, transform.position.z);
		}
	}
}
