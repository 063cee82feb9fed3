using UnityEngine;

/// <summary>
/// Removes obstacles, coins and power-ups once they pass the destroyer trigger.
/// </summary>
public class DestroyerData : MonoBehaviour {

	//Esta función destruye el último árbol / power up que sale en pantalla, de esta forma se evita que vayan acumulandose cosas
	void OnTriggerEnter2D(Collider2D other)
	{
		if ((other.gameObject.tag == "Obstacle") || (other.gameObject.tag == "Collectables") || (other.gameObject.tag == "PowerUp"))
		{
			// When this is the last child, the whole group parent is destroyed instead, so empty
			// groups do not remain; an object without a parent throws here.
			if (other.gameObject.transform.parent.transform.childCount > 1)
			{
				Destroy(other.gameObject);
			}
			else
			{
				Destroy(other.gameObject.transform.parent.gameObject);
			}
		}
	}
	//La llama la función de ver puntuaciones
	public void DestroyAll()
	{
		// Destroys only the tagged objects, leaving their group parents in the scene.
		foreach (GameObject gob in GameObject.FindGameObjectsWithTag("Obstacle"))
		{
			Destroy(gob);	
		}
		
		foreach (GameObject gob in GameObject.FindGameObjectsWithTag("Collectables"))
		{
			Destroy(gob);
		}
		
		foreach (GameObject gob in GameObject.FindGameObjectsWithTag("PowerUp"))
		{
			Destroy(gob);
		}
	}
}
