/*
 * Holds per-run counters that GATracker sends to analytics at the end of a game.
 */
using UnityEngine;
//Esta clase guarda los datos de la partida
		//para seguir avanzando con el tracker
public class GAEndGameInfo : MonoBehaviour {
	
	int _gaSecondOportunities;
	public int gaSecondOportunities
	{
			get{
				return _gaSecondOportunities;
			}
			set{
				_gaSecondOportunities = value;
			}
	}
	
	int _gaCoinsPicked;
	public int gaCoinsPicked
	{
			get{
				return _gaCoinsPicked;
			}
			set{
				_gaCoinsPicked = value;
			}
	}
	
	int _gaTimesHit;
	public int gaTimesHit
	{
			get{
				return _gaTimesHit;
			}
			set{
				_gaTimesHit = value;
			}
	}
	
	int _gaSnowBallTimes;
	public int gaSnowBallTimes
	{
			get{
				return _gaSnowBallTimes;
			}
			set{
				_gaSnowBallTimes = value;
			}
	}
	
	/// <summary>
	/// Every counter starts at zero. GATracker's GASendAll calls GAResetVariables after sending, so
	/// each run counts from zero.
	/// </summary>
	public GAEndGameInfo(){
		GAResetVariables();
	}
	
	public void GAResetVariables(){
		_gaSecondOportunities = 0;
		_gaCoinsPicked = 0;
		_gaTimesHit = 0;
		_gaSnowBallTimes = 0;
	}
}
