/*
 * Recycles a set of background pieces vertically as the player descends. Their starting positions
 * are saved in Start for ResetScrolls. Each physics step moves any piece that is far above the
 * player to just below the piece before it in the array.
 */
using UnityEngine;

public class ScrollTreadMill : MonoBehaviour
{
    public GameObject[] aScrolls;
    private Vector3[] scrollInitPos;
    // Start is called before the first frame update
    void Start()
    {
        scrollInitPos = new Vector3[aScrolls.Length];
        for (int i = 0; i < aScrolls.Length; i++)
        {
            scrollInitPos[i] = aScrolls[i].transform.position;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
    void FixedUpdate()
    {
        ChangePosition();
    }

    public void ResetScrolls()
    {
        for (int i = 0; i < aScrolls.Length; i++)
        {
            aScrolls[i].transform.position = scrollInitPos[i];
        }
    }

    private void ChangePosition()
    {
        foreach (GameObject scroll in aScrolls)
        {
            // True when the piece's y is more than 9.4 above the player's.
            if (GameData.instance.playerData.transform.position.y - scroll.transform.position.y < -9.4f)
            {
                // The index wraps, so with three pieces, piece 0 goes below piece 2. A predecessor
                // at y -20 with height 10 puts this piece at y -30.
                int preIndex = (System.Array.IndexOf(aScrolls, scroll) + aScrolls.Length - 1) % aScrolls.Length;
                float y = aScrolls[preIndex].transform.position.y - aScrolls[preIndex].GetComponent<Renderer>().bounds.size.y;
                scroll.transform.position = new Vector3(scroll.transform.position.x, y, scroll.transform.position.z);
            }
        }
    }
}
