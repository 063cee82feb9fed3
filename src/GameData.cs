using UnityEngine;
using GooglePlayGames;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Scene-wide access point holding references to the main game objects and the local save file.
/// </summary>
public class GameData : MonoBehaviour {

	public static GameData instance;

	public PlayerData playerData;
	public GroupObstaclesGeneratorData groupObstacleGeneratorData;
	public DestroyerData destroyerData;
	public GameCamera gameCamera;
	public GameObject gameScreen;
	public GameObject text;
	public GameObject coinManager;
	public int _globalMoney;
	public float _gameDataHighscore;
	public ScreenController screencontroller;
	public GameObject TipMenu;
	public BorderTreadmill borderLeft;
	public BorderTreadmill borderRight;
	public ScrollTreadMill floorTreadMill; 
	public ScoreFlags scoreFlags;
	public Avalancha avalancha;
	public TimeController timeController;
	public FinalScore finalScore;
	public GATracker tracker;
	public Achievements achievements;

	string _saveDataName;
	
	//Clase que sirve para guardar datos(Borrarlos pues no :D:D)
	[System.Serializable]
	class SaveData{
		public float maxHighScore = 0;
		public int globalCoins = 0;
		public int maxTreesHit = 0;
		public int maxMagnets = 0;
	}

	//Solo permite leer del archivo el tipo de los datos guardados
	class SaveDataBinder : SerializationBinder{
		public override System.Type BindToType(string assemblyName, string typeName){
			if(typeName == typeof(SaveData).FullName){
				return typeof(SaveData);
			}
			throw new SerializationException("Unexpected type in save data: " + typeName);
		}
	}

	/// <summary>
	/// Awake of every instance loads data before Start destroys duplicates, and other scripts
	/// reading instance before Start see null.
	/// </summary>
	void Awake () {
		GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;
		GooglePlayGames.PlayGamesPlatform.Activate();

		if(!Social.localUser.authenticated){
			((GooglePlayGames.PlayGamesPlatform)Social.Active).Authenticate((bool success) => {
			});
		}

		_saveDataName = Application.persistentDataPath + "/allData.dat";
		// Requires achievements to be assigned, since loading writes its counters.
		LoadAllData();
	}

	// Use this for initialization
	void Start () {
		//Controlador del patrón Singlenton, siempre girar durante todo el juego porque lo mismo un timepo más abajo hacer falta y chukraderas
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Destroy(gameObject);
		}
		
		// A duplicate is also passed here after Destroy; the call is harmless on an object already
		// scheduled for destruction.
		DontDestroyOnLoad(gameObject);
	}
	
	//Guarda toda la información de TUS variables, bien, ileso por favor no tocar *-* fuuu the disney 

	public void SaveAllData(){
		BinaryFormatter bf = new BinaryFormatter();
		// File.Create overwrites the previous save each time.
		FileStream file = File.Create(_saveDataName);
		SaveData data = new SaveData();
		data.globalCoins = _globalMoney;
		// Tree and magnet counts are saved as lifetime totals, so achievements persist across
		// runs.
		data.maxTreesHit = achievements.treesHit;
		data.maxMagnets = achievements.magnetsObtained;
		// Read from playerData while loading writes to _gameDataHighscore, a separate field.
		data.maxHighScore = playerData.highScore;
		Debug.Log("Save");
		bf.Serialize(file, data);		//Trasforma los datos en algo illegible :D
		file.Close();
	}
	public void LoadAllData(){
		if(File.Exists(_saveDataName)){
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveDataBinder();
			FileStream file = File.Open(_saveDataName, FileMode.Open);
			try{
				SaveData data = (SaveData)bf.Deserialize(file);
				_globalMoney = data.globalCoins;
				achievements.treesHit = data.maxTreesHit;
				achievements.magnetsObtained = data.maxMagnets;
				_gameDataHighscore = data.maxHighScore;
				Debug.Log("Load");
			}
			finally{
				file.Close();
			}
		}
		else{
			// First launch writes a zeroed file so the next load finds one.
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create(_saveDataName);
			SaveData data = new SaveData();
			data.globalCoins = 0;
			data.maxTreesHit = 0;
			data.maxMagnets = 0;
			data.maxHighScore = 0.0f;
			bf.Serialize(file, data);		//Trasforma los datos en algo illegible :D
			Debug.Log("DataCreated");
			file.Close();
		}
	}
}
