/*
 * Collectable coin. When the player enters its trigger, it plays its sound, hides its sprite,
 * shows its flash object, counts the coin for the player and for tracking, and updates the coin
 * manager's particles and text. After TriggerIman sets moveToMe, each physics step pulls the coin
 * toward the player until it is close.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public GameObject flash;
    private SpriteRenderer sp_coin;
    private bool _moveToMe;
    private float _speed = 0.2f;

    private AudioSource coinSound;

    public bool moveToMe { set => _moveToMe = value; }


    public Coin()
    {

    }
    private void GoToMe()
    {


        // Moves at most 0.2 units per fixed step. A coin 1 unit away arrives after five steps,
        // which drops the distance below 0.1 and ends the pull.
        gameObject.GetComponent<Rigidbody2D>().position = Vector2.MoveTowards(this.gameObject.GetComponent<Rigidbody2D>().position, GameData.instance.playerData.GetComponent<Rigidbody2D>().position, _speed);

        if (Vector2.Distance(this.gameObject.GetComponent<Rigidbody2D>().position, GameData.instance.playerData.GetComponent<Rigidbody2D>().position) < 0.1)
        {
            moveToMe = false;
        }
    }

    private void Awake()
    {
        coinSound = gameObject.GetComponent<AudioSource>();
    }

    // Start is called before the first frame update
    void Start()
    {

        sp_coin = this.GetComponent<SpriteRenderer>();
        flash.gameObject.SetActive(false);

    }
    void FixedUpdate()
    {
        if (_moveToMe)
        {
            GoToMe();

        }
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            coinSound.Play();
            sp_coin.enabled = false;
            flash.gameObject.SetActive(true);
            GameData.instance.playerData.coinsPicked++;
            // Child 1 of the coin manager holds the pickup particles and child 0 holds the counter
            // text.
            GameData.instance.coinManager.transform.GetChild(1).GetComponent<ParticleSystem>().Play();
            GameData.instance.coinManager.transform.GetChild(0).GetComponent<TextMesh>().text = GameData.instance.playerData.coinsPicked.ToString();
            GameData.instance.tracker.gaEndGameInfo.gaCoinsPicked++;
        }
    }
}
