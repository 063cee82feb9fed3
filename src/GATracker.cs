using UnityEngine;

/// <summary>
/// Sends the end-of-run events to Google Analytics; googleAnalytics must be assigned in the
/// inspector or every send fails.
/// </summary>
public class GATracker : MonoBehaviour {

	GAEndGameInfo _gaEndGameInfo;
	public GAEndGameInfo gaEndGameInfo{
		get{
			return _gaEndGameInfo;
		}
	}
	
	public GoogleAnalyticsV3 googleAnalytics;
	
	void Start () {
		// Created in Start, so other scripts that increment counters before this runs would hit a
		// null reference.
		_gaEndGameInfo = new GAEndGameInfo();
	}
	
	void Update () {
	
	}
	
	/// <summary>
	/// Every counter is sent before the reset; moving the reset earlier would report zeros.
	/// </summary>
	public void GASendAll(){
		// The float score is truncated to whole points for the event value.
		GASendScore((int)GameData.instance.playerData.score);
		GATimesPlayed();
		GACoinsPicked();
		GATimesHit();
		GASnowBallTimes();
		GASecondOportunities();
		_gaEndGameInfo.GAResetVariables();
	}
	
	public void GASendScore(int score){		
		googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("In Game")            //Categoria
            .SetEventAction("Final de la partida")            //Que se hace
            .SetEventLabel("Puntuación obtenida")          //Que se le hace
            .SetEventValue(score))			        //Valor del dato
            ;
	}
	
	/// <summary>
	/// Logged at end of run but counts one played game, value always 1.
	/// </summary>
	public void GATimesPlayed(){
		googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("In Game")            //Categoria
            .SetEventAction("Principio de la partida")            //Que se hace
            .SetEventLabel("Partidas jugadas")          //Que se le hace
            .SetEventValue(1L))			        //Valor del dato
            ;
	}
	
	/// <summary>
	/// Also called from FallObstacleData on each collision exit, so this event is sent mid-run as
	/// well as at the end.
	/// </summary>
	public void GATimesHit(){
		googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("In Game")            //Categoria
            .SetEventAction("Final de la partida")            //Que se hace
            .SetEventLabel("Choques en una partida")          //Que se le hace
            .SetEventValue(_gaEndGameInfo.gaTimesHit))			        //Valor del dato
            ;
	}
	
	public void GACoinsPicked(){
		googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("In Game")            //Categoria
            .SetEventAction("Final de la partida")            //Que se hace
            .SetEventLabel("Monedas recogidas en una partida")          //Que se le hace
            .SetEventValue(_gaEndGameInfo.gaCoinsPicked))			        //Valor del dato
            ;
	}
	
	public void GASnowBallTimes(){
		googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("In Game")            //Categoria
            .SetEventAction("Final de la partida")            //Que se hace
            .SetEventLabel("Veces que se consigue SnowBall en una partifa")          //Que se le hace
            .SetEventValue(_gaEndGameInfo.gaSnowBallTimes))			        //Valor del dato
            ;
	}
	
	public void GASecondOportunities(){
		googleAnalytics.LogEvent(new EventHitBuilder()
            .SetEventCategory("In Game")            //Categoria
            .SetEventAction("Final de la partida")            //Que se hace
            .SetEventLabel("Veces que salta la segunda oportunidad en una partida")          //Que se le hace
            .SetEventValue(_gaEndGameInfo.gaSecondOportunities))			        //Valor del dato
            ;
	}
}
