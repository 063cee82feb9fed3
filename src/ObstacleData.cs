/*
 * Base obstacle: only the first player collision shakes the camera, because isTouched stays set
 * afterwards.
 */
using UnityEngine;

public class ObstacleData : MonoBehaviour {
	protected bool isTouched = false;
	void Start () {
		Init();
	}
	
	void Update () {
	
	}
	
	void FixedUpdate () {
	
	}
	
	public void Init(){
	}
	
	void OnCollisionEnter2D(Collision2D other){
		if (!isTouched && other.gameObject.tag == "Player")
		{		
			isTouched = true;
			GameData.instance.gameCamera.PlayShake();
		}
	}
}
