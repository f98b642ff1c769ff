using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Reaches the game's shared parts from every scene: the open UI, the balances, the saved states
/// and the player's save. Its saved parts are read from PlayerPrefs on first use.
/// </summary>
public static class God {
	public static UIControllerBase ui;
	public static UIglobal uiGlobal;
	public static GameStates gameStates;
	public static Activations activations;
	public static Cash cashGold;
	public static Cash cashDiamonds;
	public static PlayerProfile Perfil;
	public static Sound sound;
	public static InAppBase inAppsCity;
	public static Connection connection;
	public static UserSaveData userSaveData;
	public static bool HasToCheckGameServicesStart;

	static God(){
		Load();
	}

	public static void Load(){
		gameStates = new GameStates();
		activations = gameStates.LoadState<Activations>("Activations");
		if(activations == null){
			activations = new Activations();
		}
		cashGold = new Cash("cash-gold", 150f);
		cashDiamonds = new Cash("cash-diamonds", 5f);
		Perfil = gameStates.LoadState<PlayerProfile>("Perfil");
		if(Perfil == null){
			Perfil = new PlayerProfile();
		}
		userSaveData = gameStates.LoadState<UserSaveData>("UserSaveData");
		if(userSaveData == null){
			userSaveData = new UserSaveData();
		}
		sound = new Sound();
		inAppsCity = new InAppBase();
		connection = new Connection();
	}

	/// <summary>
	/// The balances go into the save as coins and stars, so a cloud copy carries them.
	/// </summary>
	public static void SaveData(){
		userSaveData.coins = (int)cashGold.Get();
		userSaveData.stars = (int)cashDiamonds.Get();
		gameStates.SaveState("UserSaveData", userSaveData);
	}

	public static void SaveActivations(){
		gameStates.SaveState("Activations", activations);
	}

	public static void SaveLocalPerfil(){
		gameStates.SaveState("Perfil", Perfil);
	}

	public static BuildingDefinition GetBuilding(int order){
		if(order < 0 || order >= BuildingCatalogue.buildings.Count){
			return null;
		}
		return BuildingCatalogue.buildings[order];
	}

	/// <summary>
	/// Takes a save downloaded from the cloud as the player's own and loads the level again from it.
	/// </summary>
	public static void LoadDownloadedUser(UserSaveData data){
		userSaveData = data;
		cashGold.awardCash(data.coins - cashGold.Get());
		cashDiamonds.awardCash(data.stars - cashDiamonds.Get());
		SaveData();
		Application.LoadLevel(Application.loadedLevelName);
	}
}

/// <summary>
/// What the city hall sold: the rubbish level, the roulette upgrades and the one-off decorations.
/// </summary>
public class Activations {
	public int rubish;
	public int roulete;
	public bool cars1;
	public bool cars2;
	public bool cars3;
	public bool cars4;
	public bool tree1;
	public bool tree2;
	public bool tree3;
	public bool forniture1;
	public bool forniture2;
	public bool forniture3;
	public bool forniture4;
	public bool forniture5;
}

/// <summary>
/// One balance (gold or diamonds), saved under its key on every change.
/// </summary>
public class Cash {
	private string key;
	private float amount;

	public Cash(string _key, float initial){
		key = _key;
		float? saved = God.gameStates.LoadState<float?>(key);
		amount = saved.HasValue ? saved.Value : initial;
	}

	public bool isOurFirstExecutionAndWeNeedToHeritateData {
		get { return !God.gameStates.LoadState<bool>(key + "-heritated"); }
		set { God.gameStates.SaveState(key + "-heritated", !value); }
	}

	public float Get(){
		return amount;
	}

	public void awardCash(float quant){
		amount += quant;
		God.gameStates.SaveState(key, amount);
	}

	/// <summary>
	/// Pays only when the balance covers the amount; the callback, if any, is told which.
	/// </summary>
	public bool spendCash(float quant, System.Action<bool> callback){
		bool ok = amount >= quant;
		if(ok){
			amount -= quant;
			God.gameStates.SaveState(key, amount);
		}
		if(callback != null){
			callback(ok);
		}
		return ok;
	}
}

/// <summary>
/// Named values kept as JSON in PlayerPrefs; a missing one loads as the type's default.
/// </summary>
public class GameStates {
	public T LoadState<T>(string key){
		string json = PlayerPrefs.GetString(key, string.Empty);
		if(string.IsNullOrEmpty(json)){
			return default(T);
		}
		return JsonConvert.DeserializeObject<T>(json);
	}

	public void SaveState(string key, object value){
		PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
	}
}

public class PlayerProfile {
	public int Prestige;
	public int XP;

	public void darXP(int xp){
		XP += xp;
		God.SaveLocalPerfil();
		if(God.ui != null && God.ui.socialRanks != null){
			God.ui.socialRanks.UpdateRankingBar();
		}
	}
}

/// <summary>
/// Effects and music through the engine's audio sources; the on/off choice is saved.
/// </summary>
public class Sound {
	public bool soundEnabled;
	private AudioSource effects;
	private AudioSource music;

	/// <summary>
	/// Made once at start, when the music begins if the sound is on.
	/// </summary>
	public Sound(){
		soundEnabled = !God.gameStates.LoadState<bool>("sound-off");
		playMusic();
	}

	private void CreateSources(){
		if(effects == null){
			GameObject go = new GameObject("sound");
			Object.DontDestroyOnLoad(go);
			effects = go.AddComponent<AudioSource>();
			music = go.AddComponent<AudioSource>();
			music.clip = Resources.Load<AudioClip>("Sounds/music");
			music.loop = true;
		}
	}

	public void setSoundState(bool enabled){
		soundEnabled = enabled;
		God.gameStates.SaveState("sound-off", !enabled);
	}

	public void playSound(string soundName){
		if(soundEnabled){
			CreateSources();
			effects.PlayOneShot(Resources.Load<AudioClip>("Sounds/" + soundName));
		}
	}

	public void playMusic(){
		if(soundEnabled){
			CreateSources();
			music.Play();
		}
	}

	public void stopMusic(){
		CreateSources();
		music.Stop();
	}
}
