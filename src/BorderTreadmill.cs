using UnityEngine;

/// <summary>
/// Recycles border pieces endlessly down the slope as the player passes.
/// </summary>
public class BorderTreadmill : MonoBehaviour {
	//Variables públicas
	public GameObject[] aBorder;
	private Vector3[] borderInitPos;
	// Use this for initialization
	void Start () {
		//Parcheado(como siempre)
		borderInitPos = new Vector3[aBorder.Length];
		for(int i = 0; i < aBorder.Length; i++){
			//Guarda las posiciones iniciales en un vector para poder llamar a la función que empieza de nuevo la partida
			borderInitPos[i] = aBorder[i].transform.position;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void FixedUpdate () {
		ChangePosition();   //Al ser cinta se repiten así que cada vez que cambia de posición cambia su posición a la de abajo del todo, de esta forma da la sensación de que se repiten
	}
	//Con esta función vuelven a su posición original y da la escena de que se repiten
	public void ResetBorders(){
		for(int i = 0; i < aBorder.Length; i++){

			aBorder[i].transform.position = borderInitPos[i];
		}
	}
	
	void ChangePosition(){
		for(int i = 0; i < aBorder.Length; i++){
			GameObject currentBorder = aBorder[i];
			// A piece more than 9.4 units above the player is off screen and is moved below its
			// neighbour.
			if(GameData.instance.playerData.transform.position.y - currentBorder.transform.position.y < -9.4f)
			{
				// Index of the previous piece, wrapping 0 to the last; pieces must be ordered top
				// to bottom in the array.
				int preIndex = (i + aBorder.Length - 1) % aBorder.Length;
				// Stacks under the previous piece using the height of its first child's renderer.
				float newYPos = aBorder[preIndex].transform.position.y - aBorder[preIndex].transform.GetChild(0).GetComponent<Renderer>().bounds.size.y;
				currentBorder.transform.position = new Vector3(currentBorder.transform.position.x, newYPos, currentBorder.transform.position.z);
			}
		}
	}
}
