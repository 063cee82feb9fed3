using UnityEngine;

public class InteractiveObject : MonoBehaviour {


	// Use this for initialization
	void Start () {
	}
	
	/// <summary>
	/// Subclasses can override to change how the object is removed.
	/// </summary>
	protected virtual void ObjectDestroy()
	{
		Destroy(gameObject);
	}
}
