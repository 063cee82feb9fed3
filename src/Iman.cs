/*
 * Magnet pickup. On player contact it plays its sound, hides its sprite and child 0, and turns on
 * the player's magnet flag.
 */
using UnityEngine;

public class Iman : MonoBehaviour
{
    private SpriteRenderer sp_iman;

    private AudioSource pickupSound;

    public Iman()
    {
        
    }
    private void Awake()
    {
        pickupSound = gameObject.GetComponent<AudioSource>();
    }
    void Start()
    {
        sp_iman = this.GetComponent<SpriteRenderer>();
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            pickupSound.Play();
            sp_iman.enabled = false;
            GameData.instance.playerData.imanEnabled = true;
            
            // The counter is only raised while it is at most 15, so it stops at 16.
            if (GameData.instance.achievements.magnetsObtained <= 15)
            {
                GameData.instance.achievements.magnetsObtained++;
            }
            gameObject.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
