/*
 * Drives a touch-steered snowboarder on a Rigidbody2D. Start calls Init, which caches child
 * components by their position in the hierarchy and creates a state machine in IDDLE. On every
 * physics step, FixedUpdate first sets sound volumes from vertical speed, runs the power-up timers
 * and charges the snowball bonus. It then dispatches on the state: IDDLE waits for a touch or
 * pauses, MOVING steers from the touch's horizontal position, STUN does nothing, and DEATH reports
 * the score once. ResetPlayer puts the player and the shared GameData.instance systems back to a
 * fresh run without re-caching components.
 */
using UnityEngine;


public class PlayerData : MonoBehaviour 
{
	/// <summary>
	/// Steering limit in degrees; a touch 20% of the screen width or more from the centre gives
	/// ±85.
	/// </summary>
	private const int m_maxAngle = 85;
	/// <summary>
	/// Multiplier on the sideways steering force outside snowball mode; the steady sideways speed
	/// it yields is 20·sin(angle)/8.
	/// </summary>
	private const float m_rotateSpeed = 20;
	private bool m_isDead;
	private PlayerStateMachine m_stateMachine;
	/// <summary>
	/// Index into Input touches of the finger that started the run; Move stops steering once fewer
	/// touches exist.
	/// </summary>
	private int m_indexTouch;
	private int m_angle;
	/// <summary>
	/// Angle from the previous step; a change re-arms estela_on so the guarded outer bands set a
	/// fresh trail size.
	/// </summary>
	private int last_angle;
	private GameObject collider;
	private GameObject groupParticleSystem;
	public Sprite[] sprites;
	public GameObject estela;

    private AudioSource boardSound;
    private AudioSource draftSound;
    private Transform m_sounds;

	private Vector3 m_initPosition;

	private AngleEnum m_angleEnum;

	private PlayerScore m_playerScore;

	private Vector3 gameScreenInitPos;

    private int _coinsPicked;

    private ParticleSystem ps_estela;
	/// <summary>
	/// While true, the guarded outer angle bands may set a new grey-trail start size; a band clears
	/// it after setting the size.
	/// </summary>
	private bool estela_on;

	//TUTORIAL
	private bool _firstTouch = true;
	private bool _startedTransition = false;

	//COLAS

	private TrailRenderer centerTrail;
	private TrailRenderer leftTrail;
	private TrailRenderer rightTrail;

	//POWERUPS BOOLEANS

	private bool _imanEnabled;
	/// <summary>
	/// Set on the first enabled step so the 15 second deadline is set only once; enabling again
	/// while it runs does not extend it.
	/// </summary>
	private bool _imanCd;
	private float _endTimeIman;

	private bool _snowBallEnabled;
	/// <summary>
	/// Same one-time guard as _imanCd, for the snowball's 15 second deadline.
	/// </summary>
	private bool _bolaCd;
	private float _endTimeBola;
	/// <summary>
	/// Written from outside via playerHit; the next UpdateSnowBallBonus consumes it and empties the
	/// bonus charge.
	/// </summary>
	private bool _playerHit;
	private float trail_v=1;

	private ParticleSystem _bonusTrail;
	/// <summary>
	/// Snowball charge; reaching 1000 turns the snowball on.
	/// </summary>
	private float _currentBonus = 0;
    
    /// <summary>
    /// Lower bound for the vertical drag coefficient in CalcSnowBoardMove; ResetPlayer restores it
    /// to 1.5.
    /// </summary>
    private float _maxFriction = 1.5f;

	/// <summary>
	/// Makes Death report and save only once per run; Init and ResetPlayer clear it.
	/// </summary>
	private bool _scoreReported;

	/// <summary>
	/// Per-band collider rotation and offset, 21 entries: index 0 for a full left lean (−85), 10
	/// for straight, 20 for full right.
	/// </summary>
	private Vector3[] m_listOfAngles = new Vector3[21];
	private Vector3[] m_listOfPositions = new Vector3[21];

	void Start () 
	{
		Init ();
	}

	void FixedUpdate () 
	{
        

		fixBoardSound ();

		ApplyPowerUps ();

		UpdateSnowBallBonus();
		
		// Keeps the root unrotated every step; the lean is shown by swapping sprites and moving
		// the Collider child instead.
		gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);

		switch (m_stateMachine.index_state) 
		{
		case PlayerStateEnum.IDDLE:
			Iddle();
			break;
		case PlayerStateEnum.MOVING:
			Move();
			break;
		case PlayerStateEnum.STUN:
			break;
        case PlayerStateEnum.DEATH:
            Death();
            break;
		default:
			break;
		}
	}

	public void Init()
	{
		// Children are found by sibling index, so the hierarchy order must match: 5 holds the
		// centre, right and left trails in that order, and 6 the bonus particles.
		_bonusTrail = this.transform.GetChild(6).GetComponent<ParticleSystem> ();

		centerTrail = transform.GetChild (5).transform.GetChild (0).GetComponent<TrailRenderer>();
		rightTrail = transform.GetChild (5).transform.GetChild (1).GetComponent<TrailRenderer>();
		leftTrail = transform.GetChild (5).transform.GetChild (2).GetComponent<TrailRenderer>();

		_firstTouch = true;

		gameScreenInitPos = GameData.instance.gameScreen.transform.position;

		collider = this.transform.Find("Collider").gameObject;
		groupParticleSystem = this.transform.Find("GroupParticleSystem").gameObject;

		// Must run before the first CalcSnowBoardMove, which reads these tables through
		// CollidersVectorsUpdate.
		InitVectorsOfAngles ();

		// m_sounds is reused: child 0 gives the board sound, child 1 the draft sound.
		m_sounds = this.transform.GetChild (0);
		boardSound = m_sounds.GetComponent<AudioSource> ();

		m_sounds = this.transform.GetChild (1);
		draftSound = m_sounds.GetComponent<AudioSource> ();

		ps_estela = estela.gameObject.GetComponent<ParticleSystem>();
	
		m_playerScore = new PlayerScore ();

		m_initPosition = this.transform.position;

		// Starts waiting for a touch; Stun and ReleaseStun later replace this object rather than
		// changing its state.
		m_stateMachine = new PlayerStateMachine (PlayerStateEnum.IDDLE);
		GetComponent<Rigidbody2D>().velocity = new Vector2 (0, 0);
		estela_on = true;
		GameData.instance.groupObstacleGeneratorData.ReplayGenerate ();
		_scoreReported = false;
		m_playerScore.highScore = GameData.instance._gameDataHighscore;

		GameData.instance.tracker.GATimesPlayed ();


	}

	/// <summary>
	/// Returns to the start position and idle state for a replay, reusing the components cached by
	/// Init, so Init must have run first.
	/// </summary>
	public void ResetPlayer()
	{

		GameData.instance.tracker.GATimesPlayed ();

      	_imanEnabled = false;
        this.transform.GetChild(7).GetComponent<ParticleSystem>().Stop();
        
		_snowBallEnabled = false;

		GameData.instance.scoreFlags.ResetFlags();
		
		//RESET SCORE
		m_playerScore.InitScore();

		m_isDead = false;
		this.transform.position = m_initPosition;
		// A trail time of zero clears the trails; Move sets them back to 3 once steering resumes.
		centerTrail.time = 0;
		rightTrail.time = 0;
		leftTrail.time = 0;
		_maxFriction = 1.5f;
		m_stateMachine.index_state = PlayerStateEnum.IDDLE;
		GetComponent<Rigidbody2D>().velocity = new Vector2 (0, 0);
		estela_on = true;
		gameObject.transform.localEulerAngles = new Vector3(0, 0, 0);
        
        GameData.instance.borderLeft.ResetBorders();
		GameData.instance.avalancha.InitAvalancha();
		GameData.instance.floorTreadMill.ResetScrolls();
        GameData.instance.borderRight.ResetBorders();
		GameData.instance.destroyerData.DestroyAll();
		GameData.instance.groupObstacleGeneratorData.ReplayGenerate ();
		// Clears the coin count and the text on the coin manager's first child.
		_coinsPicked = 0;
		GameData.instance.coinManager.transform.GetChild (0).GetComponent<TextMesh> ().text = "0";

		_scoreReported = false;
	}

	private void Iddle()
	{
		
		// Any touch, even one that does not qualify below, starts the tutorial, the avalanche and
		// the board sound; only a Began, Stationary or Moved touch switches to MOVING.
		if (Input.touchCount > 0) 
		{
			for (int i = 0; i < Input.touchCount; i++) 
			{
				if (Input.GetTouch (i).phase == TouchPhase.Began
					|| Input.GetTouch (i).phase == TouchPhase.Stationary
					|| Input.GetTouch (i).phase == TouchPhase.Moved) 
				{
					// The first qualifying touch becomes the steering finger.
					m_indexTouch = i;
					m_stateMachine.index_state = PlayerStateEnum.MOVING;
					break;
				}
			}
			
			// From now on, an idle step with no touches pauses the game instead of showing the
			// tutorial.
			_firstTouch = false;
			
			GameData.instance.screencontroller.StartTutorial ();
			GameData.instance.avalancha.gameObject.SetActive (true);
			boardSound.Play ();
		} 
		else 
		{
			Pause();
		}
	}


	private void Pause()
	{
		// Does nothing while already paused, so it can run on every idle step without pausing
		// again.
		if (!GameData.instance.timeController.isPaused) 
		{
			if (_firstTouch) 
			{
				GameData.instance.screencontroller.ShowTutorial();
				GameData.instance.avalancha.gameObject.SetActive(false);

				//Avalancha solo en primer frame para que no se mueva detras del tutorial
			}
			else
			{
				boardSound.Stop();

				// No screen change is requested while a transition is already running.
				if (!GameData.instance.screencontroller._transitionStarted) 
				{
					GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.PAUSA;
					GameData.instance.screencontroller.ChangeScreen ();
				}
			}
		}
	}

	private void Move()
	{
        // Touch indices can shift when other fingers lift, so the stored index is only checked
        // against the count. Losing the touch, or an Ended or Canceled phase, drops to IDDLE, and
        // the next IDDLE step with no touches pauses.
        if (Input.touchCount > m_indexTouch)
        {
            if (Input.GetTouch(m_indexTouch).phase == TouchPhase.Began
                || Input.GetTouch(m_indexTouch).phase == TouchPhase.Stationary
                || Input.GetTouch(m_indexTouch).phase == TouchPhase.Moved)
            {
                this.CalcSnowBoardMove();
                m_playerScore.UpdateScore();

                // A trail time of 3 brings back the trails that ResetPlayer cleared.
                centerTrail.time = 3;
                rightTrail.time = 3;
                leftTrail.time = 3;
            }
            else
            {
                m_stateMachine.index_state = PlayerStateEnum.IDDLE;
            }


        }
        else
        {
            m_stateMachine.index_state = PlayerStateEnum.IDDLE;
        }
        
	}

	private void CalcSnowBoardMove()
	{
		// Screen.width / 2 is integer division. Example with width 1000 and a touch at x 600: (600
		// − 500) / 400 · 2 = 0.5; m_angle = (int)(85 · 0.5) = 42, truncated toward zero, which
		// falls in the 40–50 band (sprites[7], collider entry 13).
		float normalized_x = (Input.GetTouch(m_indexTouch).position.x - Screen.width / 2) / (Screen.width * 0.4f) * 2;
		if (normalized_x > 1) normalized_x = 1;
		else if (normalized_x < -1) normalized_x = -1;
        
        m_angle = (int)(m_maxAngle * normalized_x);

        //Collider y Sprite
        collider.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x,transform.localEulerAngles.y,m_angle);
        
		// Bands run from full left to full right, and the sprite index is always 20 minus the
		// collider index.
		if (m_angle <= -m_maxAngle)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[20];
            CollidersVectorsUpdate(0);
            // A full lean plays the draft sound and restarts the trail particles, only while
            // estela_on is armed.
            if (estela_on)
            {
                draftSound.Play();
                ps_estela.time = 0;
                ps_estela.startSize = 0.2f;
                estela_on = false;
            }
        }
        else if (m_angle > -m_maxAngle && m_angle < -80)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[19];
            CollidersVectorsUpdate(1);
            if (estela_on)
            {
                ps_estela.startSize = 0.18f;
                estela_on = false;
            }

        }
        else if (m_angle >= -80 && m_angle < -75)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[18];
            CollidersVectorsUpdate(2);
            if (estela_on)
            {
                ps_estela.startSize = 0.14f;
                estela_on = false;
            }
        }
        else if (m_angle >= -75 && m_angle < -70)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[17];
            CollidersVectorsUpdate(3);

            if (estela_on)
            {
                ps_estela.startSize = 0.1f;
                estela_on = false;
            }
        }
        else if (m_angle >= -70 && m_angle < -65)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[16];
            CollidersVectorsUpdate(4);
            ps_estela.startSize = 0.08f;
        }
        else if (m_angle >= -65 && m_angle < -60)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[15];
            CollidersVectorsUpdate(5);
            ps_estela.startSize = 0.07f;
        }
        else if (m_angle >= -60 && m_angle < -50)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[14];
            CollidersVectorsUpdate(6);
            ps_estela.startSize = 0.06f;
        }
        else if (m_angle >= -50 && m_angle < -40)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[13];
            CollidersVectorsUpdate(7);
            ps_estela.startSize = 0.05f;
        }
        else if (m_angle >= -40 && m_angle < -35)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[12];
            CollidersVectorsUpdate(8);
            ps_estela.startSize = 0.04f;

        }
        else if (m_angle >= -35 && m_angle < -10)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[11];
            CollidersVectorsUpdate(9);
            ps_estela.startSize = 0.03f;
        }
        else if (m_angle >= -10 && m_angle < 10)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[10];
            CollidersVectorsUpdate(10);
            ps_estela.startSize = 0.02f;
        }
        else if (m_angle >= 10 && m_angle < 35)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[9];
            CollidersVectorsUpdate(11);
            ps_estela.startSize = 0.02f;

        }
        else if (m_angle >= 35 && m_angle < 40)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[8];
            CollidersVectorsUpdate(12);
            ps_estela.startSize = 0.03f;

        }
        else if (m_angle >= 40 && m_angle < 50)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[7];
            CollidersVectorsUpdate(13);
            ps_estela.startSize = 0.04f;

        }
        else if (m_angle >= 50 && m_angle < 60)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[6];
            CollidersVectorsUpdate(14);
            ps_estela.startSize = 0.05f;

        }
		else if (m_angle >= 60 && m_angle < 65)
		{
			GetComponent<SpriteRenderer>().sprite = sprites[5];
			CollidersVectorsUpdate(15);
            ps_estela.startSize = 0.06f;

        }
        else if (m_angle >= 65 && m_angle < 70)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[4];
            CollidersVectorsUpdate(16);
            ps_estela.startSize = 0.07f;

        }
        else if (m_angle >= 70 && m_angle < 75)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[3];
            CollidersVectorsUpdate(17);
            ps_estela.startSize = 0.08f;

        }
        else if (m_angle >= 75 && m_angle < 80)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[2];
            CollidersVectorsUpdate(18);
            if (estela_on)
            {
                ps_estela.startSize = 0.14f;
                estela_on = false;
            }
        }
        else if (m_angle >= 80 && m_angle < m_maxAngle)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[1];
            CollidersVectorsUpdate(19);
            if (estela_on)
            {
                ps_estela.startSize = 0.18f;
                estela_on = false;
            }

        }
        else if (m_angle >= m_maxAngle)
        {
            GetComponent<SpriteRenderer>().sprite = sprites[0];
            CollidersVectorsUpdate(20);
            if (estela_on)
            {
                draftSound.Play();
                ps_estela.time = 0;
                ps_estela.startSize = 0.2f;
                estela_on = false;
            }
        }
        
        //PARTICULA AZUL
        groupParticleSystem.transform.localEulerAngles = new Vector3(0, 0, m_angle);
        
        //PARTICULAS GRIS ACTUALIZAR
		if(last_angle != m_angle)
		{
			last_angle = m_angle;
			estela_on = true;
		}
        // Applied after the band's size. Inner bands reset their size every step, so it ends 0.003
        // below the band value (0.02 becomes 0.017 when straight). Guarded outer bands keep
        // shrinking 0.003 per step while the angle holds.
        ps_estela.startSize -= 0.003f;
        // Under the snowball the grey trail stays hidden, as ApplyPowerUps leaves it.
        if (_snowBallEnabled)
        {
            ps_estela.startSize = 0;
        }

        //CALCULO DE LA NUEVA VELOCIDAD
        Vector3 steerVector = Quaternion.Euler(0, 0, m_angle) * new Vector3(0, -1, 0);
        Vector2 currentVelocity = GetComponent<Rigidbody2D>().velocity;

        // friction ends as the larger of |2·sin a| and _maxFriction. With the default 1.5, the
        // sine term only wins above about 48.6 degrees; at 85 it is about 1.99.
        float friction = Mathf.Abs(Mathf.Sin(m_angle * Mathf.Deg2Rad) * 2);

        if(friction < _maxFriction)
        {
            friction = _maxFriction;
        }

        //APLICACION DE FUERZAS
		if (m_stateMachine.index_state == PlayerStateEnum.MOVING) 
        {
            //Movimiento Horizontal

            if (!_snowBallEnabled)
            {
                // Ignoring other forces on the body, the two forces settle at vx = 2.5·sin a and
                // vy = −10·cos a / friction, so a straight run settles near −6.67.
                GetComponent<Rigidbody2D>().AddForce(new Vector2(steerVector.x * m_rotateSpeed, steerVector.y * 10), ForceMode2D.Force);
                GetComponent<Rigidbody2D>().AddForce(new Vector2((-currentVelocity.x) * 8f, -currentVelocity.y * friction), ForceMode2D.Force);
    		}
            else
            {
				// Snowball uses weaker drag: ignoring other forces, a straight run settles near
				// −10 and the sideways speed at 10·sin a / 1.5.
				GetComponent<Rigidbody2D>().AddForce(new Vector2(steerVector.x * 10, steerVector.y * 10), ForceMode2D.Force);
				GetComponent<Rigidbody2D>().AddForce(new Vector2((-currentVelocity.x) * 1.5f, -currentVelocity.y), ForceMode2D.Force);
            }
    	} 
        else 
        {
			// Keeps only sideways motion, zeroing the vertical speed each step.
			GetComponent<Rigidbody2D> ().velocity = new Vector2 (GetComponent<Rigidbody2D> ().velocity.x, 0);
			GetComponent<Rigidbody2D>().AddForce(new Vector2(steerVector.x * m_rotateSpeed, 0), ForceMode2D.Force);
			GetComponent<Rigidbody2D>().AddForce(new Vector2((-currentVelocity.x) * 8f, 0), ForceMode2D.Force);
		}
	}


	/// <summary>
	/// Replaces the state machine object, so a reference taken earlier from stateMachine keeps the
	/// old state; Invoke calls ReleaseStun by name after the given seconds.
	/// </summary>
	public void Stun(float seconds)
	{
		m_stateMachine = new PlayerStateMachine (PlayerStateEnum.STUN);
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 0);
		Invoke ("ReleaseStun", seconds);
	}

	/// <summary>
	/// Resumes MOVING regardless of touches; the next Move drops back to IDDLE if the steering
	/// touch is gone.
	/// </summary>
	private void ReleaseStun()
	{
		m_stateMachine = new PlayerStateMachine (PlayerStateEnum.MOVING);
	}

	/// <summary>
	/// 0.5 halves the speed.
	/// </summary>
	public void ReduceSpeed(float multiplier)
	{
		// Scales both axes; 1 keeps the speed and 0 stops the body.
		GetComponent<Rigidbody2D>().velocity *= multiplier;
	}

	private void Death()
	{
         // Holds the body still on every step spent in this state.
         GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
        
        
        
    	// Reports once per run; the high score is stored and saved only when it is beaten.
    	if (!_scoreReported) 
    	{
    		_scoreReported = true;
	
			GameData.instance.achievements.ReportHighScore((int)m_playerScore.score);

			if (m_playerScore.score > m_playerScore.highScore) 
			{
				m_playerScore.highScore = m_playerScore.score;
				GameData.instance.finalScore.indexFlagEnum = GameData.instance.scoreFlags.indexFlagEnum;
				GameData.instance.SaveAllData();
			}

			GameData.instance.tracker.GASendAll();
    	}
	}

	private void ApplyPowerUps()
	{
      	// Each power-up runs for 15 seconds from the first step it is seen enabled. On expiry the
      	// flag is cleared here, and the else branch then hides its object and clears the guard on
      	// later steps.
      	if (_imanEnabled) 
        {
            this.transform.GetChild (2).gameObject.SetActive (true);
            
            if (!_imanCd) 
            {
                _imanCd = true;
                _endTimeIman = Time.time + 15;
                this.transform.GetChild (7).GetComponent<ParticleSystem> ().Play ();
            }
            
            if (Time.time >= _endTimeIman)
            {
                _imanEnabled = false;
            }
            
        }
        else
        {
            _imanCd = false;
            this.transform.GetChild (2).gameObject.SetActive (false);
        }

        if (_snowBallEnabled) 
        {
            // While the snowball runs, child 4 stays active and the grey trail stays at size 0.
            this.transform.GetChild (4).gameObject.SetActive (true);
			ps_estela.startSize = 0;

            if (!_bolaCd) 
            {
                // One-time setup per activation: child 3's box collider is swapped for a circle,
                // the trails widen to 1, the particles start and the use is counted.
                this.transform.GetChild (3).GetComponent<BoxCollider2D>().enabled = false;
                this.transform.GetChild (3).GetComponent<CircleCollider2D>().enabled = true;
                this.transform.GetChild (4).gameObject.SetActive (true);
                centerTrail.endWidth = 1f;
                centerTrail.startWidth = 1f;

                leftTrail.endWidth = 1f;
                leftTrail.startWidth = 1f;

                rightTrail.endWidth = 1f;
                rightTrail.startWidth = 1f;
                _bolaCd = true;
                _endTimeBola = Time.time + 15;
                this.transform.GetChild (4).transform.GetChild (1).GetComponent<ParticleSystem> ().Play ();
                this.transform.GetChild (4).transform.GetChild (2).GetComponent<ParticleSystem> ().Play ();
                GameData.instance.achievements.AchievementSnowBall ();
                GameData.instance.tracker.gaEndGameInfo.gaSnowBallTimes++;
            }
            
            if (Time.time >= _endTimeBola)
            {
                _snowBallEnabled = false; 
            }
            

        }
        else
        {
			
			// Runs every step while the snowball is off, re-applying the box collider and the
			// narrow trails (0.1 at the start, 0.05 at the end).
			_bolaCd = false;
            this.transform.GetChild (4).gameObject.SetActive (false);
			this.transform.GetChild (3).GetComponent<BoxCollider2D>().enabled = true; 
			this.transform.GetChild (3).GetComponent<CircleCollider2D>().enabled = false;
            centerTrail.endWidth = 0.05f;
            centerTrail.startWidth = 0.1f;

            rightTrail.endWidth = 0.05f;
            rightTrail.startWidth = 0.1f;

            leftTrail.endWidth = 0.05f;
            leftTrail.startWidth = 0.1f;


        }
	}
	#region GenericMethods
	//GENERIC METHODS
	
	public Vector2 velocity
	{
		get 
		{ 
			// Reads the Rigidbody2D on each call.
			return GetComponent<Rigidbody2D>().velocity; 
		}
	}
	
	public bool isDead
	{
        get { return m_isDead; }
	}
	public float score
	{
        get { return m_playerScore.score; }
	}
	
	public PlayerStateMachine stateMachine
	{
		get{return m_stateMachine;}
	}

	/// <summary>
	/// Write-only; setting it to true starts the 15 second timer on the next ApplyPowerUps.
	/// </summary>
	public bool imanEnabled 
    {
        set { _imanEnabled = value; }
    }

    public bool snowBallEnabled
    {
        get {return _snowBallEnabled;}
        // Setting it to true from outside starts the snowball the same way a full bonus charge
        // does.
        set {_snowBallEnabled = value;}
    }

    public bool playerHit
    {
        set { _playerHit = value; }
    }

    public int coinsPicked 
    {
        get { return _coinsPicked; }
        set { _coinsPicked = value; }
    }

    public float maxFriction
    {
        get { return _maxFriction; }
        // Lets other code move the drag floor; ResetPlayer restores 1.5.
        set { _maxFriction = value; }
    }

    public float highScore 
    {
        get { return m_playerScore.highScore; }
        set { m_playerScore.highScore = value; }
    }

	#endregion

	private void InitVectorsOfAngles()
	{
        // Entries 0–9 are the leftward bands, with rotations rising from about 280.6 to 348.8
        // degrees. Entry 10 is unrotated. Entries 11–20 are the rightward bands, with rotations
        // from about 12.2 to 79.6 degrees and negative x offsets.
        m_listOfPositions[0] = new Vector3(0.106f, -0.435f, 0);
        m_listOfAngles[0] = new Vector3(0, 0, 280.6481f);

        m_listOfPositions[1] = new Vector3(0.091f, -0.377f, 0);
        m_listOfAngles[1] = new Vector3(0, 0, 286.7277f);

        m_listOfPositions[2] = new Vector3(0.09099f, -0.3569f, 0);
        m_listOfAngles[2] = new Vector3(0, 0, 292.8851f);

        m_listOfPositions[3] = new Vector3(0.105f, -0.314f, 0);
        m_listOfAngles[3] = new Vector3(0, 0, 297.9966f);

        m_listOfPositions[4] = new Vector3(0.0094f, -0.206f, 0);
        m_listOfAngles[4] = new Vector3(0, 0, 309.3062f);

        m_listOfPositions[5] = new Vector3(0.094f, -0.198f, 0);
        m_listOfAngles[5] = new Vector3(0, 0, 309.599f);

        m_listOfPositions[6] = new Vector3(0.062f, -0.222f, 0);
        m_listOfAngles[6] = new Vector3(0, 0, 323.055f);

        m_listOfPositions[7] = new Vector3(0.070f, -0.244f, 0);
        m_listOfAngles[7] = new Vector3(0, 0, 330.0389f);

        m_listOfPositions[8] = new Vector3(0.091f, -0.242f, 0);
        m_listOfAngles[8] = new Vector3(0, 0, 338.9387f);

        m_listOfPositions[9] = new Vector3(0.137f, -0.209f, 0);
        m_listOfAngles[9] = new Vector3(0, 0, 348.8f);

        m_listOfPositions[10] = new Vector3(0.091f, -0.062f, 0);
        m_listOfAngles[10] = new Vector3(0, 0, 0);
        

        m_listOfPositions[20] = new Vector3(-0.080f, -0.441f, 0);
        m_listOfAngles[20] = new Vector3(0, 0, 79.5736f);

        m_listOfPositions[19] = new Vector3(-0.074f, -0.350f, 0);
        m_listOfAngles[19] = new Vector3(0, 0, 66.656f);

        m_listOfPositions[18] = new Vector3(-0.097f, -0.336f, 0);
        m_listOfAngles[18] = new Vector3(0, 0, 65.75631f);

        m_listOfPositions[17] = new Vector3(-0.097f, -0.301f, 0);
        m_listOfAngles[17] = new Vector3(0, 0, 61.46033f);

        m_listOfPositions[16] = new Vector3(-0.075f, -0.237f, 0f);
        m_listOfAngles[16] = new Vector3(0, 0, 49.89070f);

        m_listOfPositions[15] = new Vector3(-0.068f, -0.2439f, 0);
        m_listOfAngles[15] = new Vector3(0, 0, 45.89800f);

        m_listOfPositions[14] = new Vector3(-0.0939f, -0.255f, 0);
        m_listOfAngles[14] = new Vector3(0, 0, 36.6787f);

        m_listOfPositions[13] = new Vector3(-0.045f, -0.264f, 0);
        m_listOfAngles[13] = new Vector3(0, 0, 31.30156f);

        m_listOfPositions[12] = new Vector3(-0.061f, -0.241f, 0);
        m_listOfAngles[12] = new Vector3(0, 0, 20.39187f );

        m_listOfPositions[11] = new Vector3(-0.039f, -0.152f, 0);
        m_listOfAngles[11] = new Vector3(0, 0, 12.1771f);

	}

	private void CollidersVectorsUpdate(int index)
	{
        // index must be 0–20. The Collider child takes the band's offset and rotation. The four
        // outermost bands on each side (0–3 and 17–20) put the grey trail at local z −3, and all
        // others at 1.
        collider.transform.localPosition = m_listOfPositions[index];
        collider.transform.localEulerAngles = m_listOfAngles[index];

        if(index <= 3 || index >= 17)
		{
			estela.transform.localPosition = new Vector3(estela.transform.localPosition.x,estela.transform.localPosition.y,-3f); 
		}
		else
		{
			estela.transform.localPosition = new Vector3(estela.transform.localPosition.x,estela.transform.localPosition.y,1f); 
		}
	}

	//AJUSTE SONIDO
    private void fixBoardSound()
    {
        // Volume grows with downward speed, reaching full at 9 units per second down for the board
        // and 3 for the draft. For example, vy = −6.67 gives a board volume of about 0.74.
        boardSound.volume = gameObject.GetComponent<Rigidbody2D>().velocity.y/-9f;
        draftSound.volume = gameObject.GetComponent<Rigidbody2D>().velocity.y/-3f;
    }

    private void UpdateSnowBallBonus()
    {
    	// Runs after ApplyPowerUps, so a snowball started here is set up on the next step.
    	if (!_snowBallEnabled) 
    	{
    		// A hit, or a downward speed slower than 1, empties the charge before this step's gain
    		// is added.
    		if(_playerHit || velocity.y >= -1)
    		{
    			_playerHit = false;
    			_currentBonus = 0;
    		}

    		// Each step adds the downward speed / 4. At −6.67 that is about 1.67 per step, so a
    		// full charge takes about 600 steps, or 12 seconds at 50 steps per second.
    		_currentBonus += velocity.y/-4;

    		if(_currentBonus >= 1000)
    		{
    			_snowBallEnabled = true;
    			_currentBonus = 0;
    		}

    		// Emission grows with the charge; for example, a half charge of 500 gives about 714.
    		this.transform.GetChild(6).GetComponent<ParticleSystem>().emissionRate = _currentBonus*1000/700;
    	}
    	else
    	{
    		this.transform.GetChild(6).GetComponent<ParticleSystem>().emissionRate = 1000;
    	}
    }
}
