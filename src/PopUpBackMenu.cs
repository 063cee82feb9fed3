using UnityEngine;

/// <summary>
/// Has no behaviour; it only marks the popup object.
/// </summary>
public class PopUpBackMenu : MonoBehaviour
{
    public PopUpBackMenu()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
