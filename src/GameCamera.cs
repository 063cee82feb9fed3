using UnityEngine;
using System.Collections;

public class GameCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	//Para llamar a la corrutina
	public void PlayShake(){
		// Restarting cancels a running shake so two never stack.
		StopAllCoroutines();
		StartCoroutine("Shake");
	}
	
	float duration = 0.15f; 	//Tiempo que tarda la corrutina
	float speed = 0.6f;
	float magnitude = 0.03f;	//Define la magnitud de la vibración
	
	//La falsa cámara va vibrar pero la que realmente va a seguir al player (la que los hijos de la cámara, que son los que se ven en pantalla)
	//sigue con normalidad por lo que en el video se verá como vibra y que realmente no se cae de la ave :', D
	//Es como si los hijos estubieran sobre el player todo el rato, pero se levantan hasta que llega el choque
	IEnumerator Shake () {
		//Esta variable es para saber si está pausado o no :D
		if(!GameData.instance.timeController.isPaused){
			float elapsed = 0.0f;
			
			//Guarda la posición original de la cámara
			Vector3 originalCamPos = Camera.main.transform.position;
			
			//Esto se va a hacer en la duración del Shake
			while (elapsed < duration) {			
				elapsed += Time.deltaTime;			//El elapsed va sumando en cada bucle el tiempo que ha pasado en la máquina
				float percentComplete = elapsed / duration;			
				// Full strength for the first 75% of the duration, then falls linearly to zero at
				// the end.
				float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0.0f, 1.0f);
				
				// map noise to [-1, 1]
				float x = Random.value * 2.0f - 1.0f;
				float y = Random.value * 2.0f - 1.0f;
				x *= magnitude * damper;
				y *= magnitude * damper;
				
				//La nueva posición es la x la magnitud que es un cálc pero con la posición y Pero como quiero que se mueva sólo en esos dos ejes la Z cojo la original y ya estoy
				Camera.main.transform.position = new Vector3(x + transform.position.x, y + transform.position.y, originalCamPos.z);				
				yield return null;								//No devuelve valores!
			}
		}
	}
}
