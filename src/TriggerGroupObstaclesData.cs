using UnityEngine;

/// <summary>
/// Spawn trigger; each group holds one that fires once.
/// </summary>
public class TriggerGroupObstaclesData : MonoBehaviour {
	
	//Esta función indica que el árbol / power up actual ha salido totalmente de la pantalla y se destruye por lo que mientras que el árbol pasa
	//por el collider con este script el creará un nuevo árbol por lo que estará siempre sacando árboles
	void OnTriggerEnter2D(Collider2D other) {
		if(other.gameObject.tag == "Player")
		{
			//Hace saltar el siguiente
			GameData.instance.groupObstacleGeneratorData.Generate();
			//Se destruye a si mismo, a esto sólo entra el player por lo que es imposible que se acumulen un montón de estos scripts ya que se destruyen
			//sólo los seleccionados en el editor
			Destroy(this.gameObject);
		}
	}
}
