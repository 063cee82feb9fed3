using UnityEngine;
/// <summary>
/// Picks and spawns the next obstacle group by difficulty flag.
/// </summary>
public class GroupObstaclesGeneratorData : MonoBehaviour {
	public GroupObstacles[] arrayGroupObstacles;	//Array de Objetos que contiene todos los prefabs
	public GroupObstacles[] arrayGroupSpecial;	//Array de Objetos que contiene todos los prefabs
	public int Max_Faciles;
	public int Max_Medias;
	int positionComodin = 0;
	void Start () {
	
	}
	
	private enum DifficultyEnum{
		EASY,
		MEDIUM,
		HARD
	}
	
	//Esta función genera el siguiente objeto que salta en pantalla
	public void Generate()
	{
		int posicion = 0;
		if(!GameData.instance.playerData.snowBallEnabled){
			// Arrays must be ordered easy, then medium, then hard, with Max_Faciles ≤ Max_Medias ≤
			// length; Range upper bounds are exclusive.
			switch(GameData.instance.scoreFlags.indexFlagEnum){
				case FlagEnum.GREEN:
					posicion = Random.Range(0, Max_Faciles);
					break;
				case FlagEnum.BLUE:
					posicion = Random.Range(0, Max_Medias);
					break;
				case FlagEnum.RED:
					posicion = Random.Range(Max_Faciles, arrayGroupObstacles.Length);
					break;
				case FlagEnum.BLACK:
					posicion = Random.Range(Max_Medias, arrayGroupObstacles.Length);
					break;
			}
			Instantiate(arrayGroupObstacles[posicion], this.transform.position, Quaternion.identity);
		}
		else{
			// While snowball is on only special groups spawn, ignoring difficulty.
			posicion = Random.Range(0, arrayGroupSpecial.Length);
			Instantiate(arrayGroupSpecial[posicion], this.transform.position, Quaternion.identity);
		}
	}
	//Sirve para que la respawne donde debe cuando se reinicia la partida
	public void ReplayGenerate(){
		int posicion = Random.Range(0, Max_Faciles);
		// First group after a replay always comes from the easy range at a fixed spot.
		Instantiate(arrayGroupObstacles[posicion], new Vector3(0.0f, -5.5f, -5.0f), Quaternion.identity);
	}
}
