/*
 * An obstacle whose reaction to the player depends on snowBallEnabled. While the snowball is on,
 * its collider becomes a trigger, so contacts take the trigger path. That path plays the fall
 * animation and, after moveBackTime, shifts the object five units past the player in z. Solid
 * collisions count tree hits once per contact, guarded by _playerHit.
 */
using UnityEngine;

public class FallObstacleData : ObstacleData{
	public float moveBackTime = 0.4f;
	private bool _playerHit = false;
	private AudioSource fallSound;
	void Awake () {
		fallSound =  gameObject.GetComponent<AudioSource>();	
	}
	
	void FixedUpdate () {
		if(GameData.instance.playerData.snowBallEnabled){
			GetComponent<BoxCollider2D>().isTrigger = true;
		}
	}

	void OnCollisionEnter2D(Collision2D other){
		if (!isTouched && other.gameObject.tag == "Player")
		{		
			if(GameData.instance.playerData.snowBallEnabled){
				fallSound.Play();
				GameData.instance.playerData.ReduceSpeed(0.5f);
				GameData.instance.playerData.playerHit = true;
				isTouched = true;
			}
			GameData.instance.tracker.gaEndGameInfo.gaTimesHit++;
			GameData.instance.gameCamera.PlayShake();	
			if(!_playerHit){
				_playerHit = true;
				// Counting stops once treesHit passes 25, so it tops out at 26.
				if(GameData.instance.achievements.treesHit <= 25){
					GameData.instance.achievements.treesHit++;
				}
			}
		}
	}
	
	/// <summary>
	/// Each exit also sends the current hit count to analytics.
	/// </summary>
	void OnCollisionExit2D(Collision2D other){
		_playerHit = false;
		GameData.instance.tracker.GATimesHit();
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(!isTouched && other.gameObject.tag == "Player"){
			if(!GameData.instance.playerData.snowBallEnabled){
				GameData.instance.playerData.playerHit = true;
				GameData.instance.playerData.ReduceSpeed(0.5f);		
			}		
			GameData.instance.tracker.gaEndGameInfo.gaTimesHit++;
			isTouched = true;
			GameData.instance.gameCamera.PlayShake();		
			GetComponent<Animator>().SetTrigger("isFall");
			Invoke("MoveBack", moveBackTime);
		}
	}
	
	void MoveBack(){
		transform.position = new Vector3(transform.position.x, transform.position.y, GameData.instance.playerData.transform.position.z + 5);
	}
}
