using UnityEngine;

public class Scroll : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        // Texture offset is half the player position, so the background scrolls at half the
        // player's speed.
        this.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(GameData.instance.playerData.gameObject.transform.position.x / 2, GameData.instance.playerData.gameObject.transform.position.y / 2);
    }
}
