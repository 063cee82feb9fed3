/*
 * Magnet range trigger: each object tagged Collectables that enters has its Coin set to move
 * toward the player.
 */
using UnityEngine;

public class TriggerIman : MonoBehaviour
{
    public TriggerIman()
    {
        
    }
    void Start()
    {
        
    }
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Collectables")
        {
            other.GetComponent<Coin>().moveToMe = true;
        }
    }
}
