using UnityEngine;

/// <summary>
/// Marker component for a spawnable group; the flag is only set in the inspector.
/// </summary>
public class GroupObstacles : MonoBehaviour {
	
	public bool canInvokedWithPowerUP = true;  //Esta variable es para saber la configuración en el inspector solo si el grupo de obstáculos / power up se puede destruir
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
