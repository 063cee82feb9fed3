using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

/// <summary>
/// Plain class, not a MonoBehaviour, so Start is never called by the engine.
/// </summary>
public class PlayerScore {
	float _highScore;
	public float highScore{
		get{
			return _highScore;
		}
		set{
			_highScore = value;
		}
	}
	string _saveDataName;
	private float _score;				//La pongo privada porque no la quiero tocar directamente
	public float score
	{
			get{
				return _score;
			}
			set{
				_score = value;
			}
	}

	
	//Clase que sirve para guardar datos(Borrarlos pues no :D:D)
	[System.Serializable]				//Esto es un serializador ya que el sistema cuando realice la función binaryFormatter guardará todos los datos que quiera guardar
	class SaveData{
		public float savedHighScore = 0;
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
	
	void Start () {
		// Never runs on its own; LoadScore sets the path, and SaveScore before LoadScore would use
		// a null path.
		_saveDataName = Application.persistentDataPath + "/data.dat";
	}

	public void InitScore(){
		_score = 0.0f;
	}

	public void SaveScore(){
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Create(_saveDataName);
		SaveData data = new SaveData();
		data.savedHighScore = _highScore;
		bf.Serialize(file, data);		//Trasforma los datos en algo illegible :D
		file.Close();
	}
	
	public void LoadScore(){
		_saveDataName = Application.persistentDataPath + "/data.dat";			//Coge el path hasta la carpeta de datos del juego
		if(File.Exists(_saveDataName)){
			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new SaveDataBinder();
			FileStream file = File.Open(_saveDataName, FileMode.Open);
			try{
				SaveData data = (SaveData)bf.Deserialize(file);
				_highScore = data.savedHighScore;
			}
			finally{
				file.Close();
			}
		}
		else{
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create(_saveDataName);
			SaveData data = new SaveData();
			data.savedHighScore = 0.0f;
			bf.Serialize(file, data);		//Trasforma los datos en algo illegible :D
			file.Close();
		}
	}
	
	/// <summary>
	/// Adds a quarter of downhill speed each call, e.g. velocity -8 adds 2.
	/// </summary>
	public void UpdateScore()
	{
		_score += GameData.instance.playerData.velocity.y / -4.0f;
		// Once past 9000 this reports the achievement on every call.
		if(_score >= 9000.0f){
			GameData.instance.achievements.AchievementItsOver9000();
		}
	}
}
