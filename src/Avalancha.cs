/*
 * Moves an avalanche body downward behind the player and ends the run when it catches up. Each
 * physics step measures the vertical gap to the player and picks a speed from that gap, the
 * player's speed and maxFriction. It also grants a rescue that holds the avalanche back for four
 * seconds. At a gap of zero with no rescue, the player state becomes DEATH; at a gap of -9 the
 * avalanche stops and the score screen opens. InitAvalancha puts everything back for a new run.
 */
using UnityEngine;

public class Avalancha : MonoBehaviour {
	const float MIN_VELOCITY = -6f;
	const float MAX_DISTANCE = -9f;
	private Rigidbody2D m_rigidBody;
	private AudioSource avalanchaSound;
	public GameObject playerPosition;
	public float avalanchaVelocity = -3f;
	public float actualAvalnchaVelocity;
	private Vector3 startPosition;
	private bool secondLife = true, backAvalanche = false;
	private float bonusSecondLife = 0.0f;
	private float timeExtra;
	int maxDistance = 9;
	private float _distFromPlayer;
	public float distFromPlayer{
		get{
			return _distFromPlayer;
		}
	}
	public GameObject particulas;
	private bool AvalancheFinished;
	

	void Awake () {
		m_rigidBody = gameObject.GetComponent<Rigidbody2D>();		
		avalanchaSound = gameObject.GetComponent<AudioSource>();
	}
	
	void Start () {
		bonusSecondLife = 0.0f;
		avalanchaSound.Play();		
		startPosition = transform.position;
	}
	
	void FixedUpdate () {
		// The gap is positive while the avalanche is above the player, who moves down.
		_distFromPlayer = gameObject.transform.position.y - playerPosition.transform.position.y;
		if(!AvalancheFinished){
			UpdateFeedBack();
			// Beyond 9 units the avalanche matches a faster player and maxFriction is recomputed:
			// at score 5000 it is 1.25, which gives a base speed of -6/1.25 = -4.8.
			if(_distFromPlayer < maxDistance){
				avalanchaVelocity = MIN_VELOCITY / GameData.instance.playerData.maxFriction;
			}
			else if(GameData.instance.playerData.velocity.y < MIN_VELOCITY / GameData.instance.playerData.maxFriction){
				avalanchaVelocity = GameData.instance.playerData.velocity.y;
				GameData.instance.playerData.maxFriction = 1.5f - GameData.instance.playerData.score/20000.0f;
			}
			else{
				avalanchaVelocity = MIN_VELOCITY / GameData.instance.playerData.maxFriction;
			}
			
			// For four seconds after a rescue the avalanche falls 0.5 slower than the player, so
			// the gap grows.
			if(!secondLife && backAvalanche){
				if(Time.time <= (timeExtra + 4)){
					avalanchaVelocity = GameData.instance.playerData.velocity.y + 0.5f;
				}
				else{
					backAvalanche = false;
					avalanchaVelocity = MIN_VELOCITY / GameData.instance.playerData.maxFriction;
				}
			}
			
			// The rescue comes back 1000 points after its last use: used at 2500, it is available
			// again above 3500.
			if(!secondLife && GameData.instance.playerData.score > bonusSecondLife + 1000.0f){
				secondLife = true;
			}
			
			if(_distFromPlayer <= 1.0f && secondLife){
				bonusSecondLife = GameData.instance.playerData.score;
				timeExtra = Time.time;
				backAvalanche = true;			
				secondLife = false;
				GameData.instance.tracker.gaEndGameInfo.gaSecondOportunities++;
			}
			
			// A rescue that triggers at a gap of zero or less does not save the player, because
			// secondLife was just cleared.
			if(_distFromPlayer <= 0.0f &&  !secondLife){
				gameObject.transform.GetChild(3).gameObject.SetActive(false);
				GameData.instance.playerData.stateMachine.index_state = PlayerStateEnum.DEATH;
			}
			
			if(_distFromPlayer <= MAX_DISTANCE){			
				avalanchaVelocity = 0;		
				if(!AvalancheFinished){
					GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.PUNTUATION;
					AvalancheFinished = true;
				}
				GameData.instance.screencontroller.ChangeScreen();
				particulas.SetActive(false);
				avalanchaSound.volume -= 0.01f;
			}
			
			avalanchaSound.volume = 1.0f - _distFromPlayer /6.0f;
			m_rigidBody.velocity = new Vector2(0, avalanchaVelocity);
		}
	}
	
	void UpdateFeedBack(){
		if(_distFromPlayer > 3){ 
			gameObject.transform.GetChild(3).GetComponent<Follow>().distanceY = 
				-3 + (_distFromPlayer + -3);
		}	
	}
	
	public void InitAvalancha(){
		gameObject.transform.GetChild(3).gameObject.SetActive(true);
		gameObject.transform.position = startPosition;
		avalanchaVelocity = MIN_VELOCITY / GameData.instance.playerData.maxFriction;
		AvalancheFinished = false;		
		particulas.SetActive(true);
		secondLife = true;
		bonusSecondLife = 0.0f;
		backAvalanche = false;
	}
}
