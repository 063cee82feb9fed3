/*
 * Snowball pickup. On player contact it plays its sound, hides its sprite and child 0, and turns
 * on the player's snowball flag; the object itself stays in the scene.
 */
using UnityEngine;

public class SnowBallPowerUp : MonoBehaviour
{
    private SpriteRenderer sp_snowball;
    private AudioSource pickupSound;

    public SnowBallPowerUp() { }
    private void Awake()
    {
        pickupSound = gameObject.GetComponent<AudioSource>();
    }
    void Start()
    {
        sp_snowball = this.GetComponent<SpriteRenderer>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            pickupSound.Play();
            sp_snowball.enabled = false;
            GameData.instance.playerData.snowBallEnabled = true;
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
