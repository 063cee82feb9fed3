/*
 * Fills a score panel every frame: children 0 to 3 get the current flag, the score, the high-score
 * flag and the high score.
 */
using UnityEngine;

public class FinalScore : MonoBehaviour {


	public Sprite[] flags;
	private FlagEnum _indexFlagEnum;
	public FlagEnum indexFlagEnum{
		set{
			_indexFlagEnum = value;
		}
	}
	 
	void Awake () {
	
	}
	
	void Start () {
	
	}
	
	/// <summary>
	/// The checks run upward, so the highest threshold reached wins: 7500 gives RED. FixFlags runs
	/// first, so a change shows on the next frame.
	/// </summary>
	void Update () {
		FixFlags();
		if(GameData.instance.playerData.highScore >= 3000.0f){
			_indexFlagEnum = FlagEnum.BLUE;
		}
		if(GameData.instance.playerData.highScore >= 6000.0f){
			_indexFlagEnum = FlagEnum.RED;
		}
		if(GameData.instance.playerData.highScore >= 10000.0f){
			_indexFlagEnum = FlagEnum.BLACK;
		}
	}
	
	void FixFlags(){
		// The flag enum values index into flags, so flags needs an entry for each value.
		transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = flags[(int)GameData.instance.scoreFlags.indexFlagEnum];
		transform.GetChild(1).GetComponent<TextMesh>().text = ((int)GameData.instance.playerData.score).ToString();
		//(int) Para que en vez de decir en la puntuación 1096.111114 por ejemplo te diga 1096 
		transform.GetChild(2).GetComponent<SpriteRenderer>().sprite = flags[(int)_indexFlagEnum];
		transform.GetChild(3).GetComponent<TextMesh>().text = ((int)GameData.instance.playerData.highScore).ToString();
	}
}
