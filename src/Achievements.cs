/*
 * Keeps counts of magnets picked up and trees hit, and turns them into Social achievement reports.
 * Every physics step, FixedUpdate compares both counts with fixed thresholds and reports each
 * achievement whose threshold is met, at full progress. The counts are written from outside, by
 * loaded save data and by obstacle collisions. The other achievements and the leaderboard score
 * are sent only when other code calls their methods, and every callback ignores its success flag.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;  

public class Achievements : MonoBehaviour {

	int _magnetsObtained;
	
	public int magnetsObtained
	{
			get{
				return _magnetsObtained;
			}
			set{
				_magnetsObtained = value;
			}
	}
	int _treesHit;
	public int treesHit
	{
			get{
				return _treesHit;
			}
			set{
				_treesHit = value;
			}
	}
	/// <summary>
	/// The thresholds overlap rather than exclude each other, so with 12 magnets both Magnetized
	/// and MrMagnet are reported again on every physics step.
	/// </summary>
	void FixedUpdate(){
		if(_magnetsObtained >= 5){
			AchievementMagnetized();
		}
		if(_magnetsObtained >= 10){
			AchievementMrMagnet();
		}
		if(_magnetsObtained >= 15){
			AchievementMagnetMan();
		}
		if(_treesHit >= 1){
			AchievementToothless();
		}
		if(_treesHit >= 10){
			AchievementWithoutHands();
		}
		if(_treesHit >= 25){
			AchievementMrTree();
		}
	}
	public void ReportHighScore(int score){
		Social.ReportScore(score, "LEADERBOARD_ID_ARCADE", (bool success) => {
		});
	}
	//Logros
	public void AchievementBeginner(){
		// Progress is a percentage, so 100.0 reports the achievement as fully unlocked.
		Social.ReportProgress("ACHIEVEMENT_ID_BEGINNER", 100.0, (bool success) => {
		});
	}
	public void AchievementRookie(){
		Social.ReportProgress("ACHIEVEMENT_ID_ROOKIE", 100.0, (bool success) => {
		});
	}
	public void AchievementNotForCardiacs(){
		Social.ReportProgress("ACHIEVEMENT_ID_NOT_FOR_CARDIACS", 100.0, (bool success) => {
		});
	}
	public void AchievementToothless(){
		Social.ReportProgress("ACHIEVEMENT_ID_TOOTHLESS", 100.0, (bool success) => {
		});
	}
	public void AchievementWithoutHands(){
		Social.ReportProgress("ACHIEVEMENT_ID_WITHOUT_HANDS", 100.0, (bool success) => {
		});
	}
	public void AchievementMrTree(){
		Social.ReportProgress("ACHIEVEMENT_ID_MR_TREE", 100.0, (bool success) => {
		});
	}
	public void AchievementMagnetized(){
		Social.ReportProgress("ACHIEVEMENT_ID_MAGNETIZED", 100.0, (bool success) => {
		});
	}
	public void AchievementMrMagnet(){
		Social.ReportProgress("ACHIEVEMENT_ID_MR_MAGNET", 100.0, (bool success) => {
		});
	}
	public void AchievementMagnetMan(){
		Social.ReportProgress("ACHIEVEMENT_ID_MAGNET_MAN", 100.0, (bool success) => {
		});
	}
	public void AchievementSnowBall(){
		Social.ReportProgress("ACHIEVEMENT_ID_SNOWBALL", 100.0, (bool success) => {
		});
	}
	public void AchievementItsOver9000(){
		Social.ReportProgress("ACHIEVEMENT_ID_ITS_OVER_9000", 100.0, (bool success) => {
		});
	}
	
	
}
