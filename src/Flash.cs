/*
 * Destroys the linked coin GameObject when ObjectDestroy is invoked.
 */
using UnityEngine;

public class Flash : MonoBehaviour
{
    public GameObject coin;
    public Flash()
    {

    }

    public void ObjectDestroy()
    {
        Destroy(coin.gameObject);
    }
}
