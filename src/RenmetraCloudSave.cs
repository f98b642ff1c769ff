/*
 * Download saves first, then uploads the local JSON when the cloud copy is missing or identical,
 * or else hands the deserialized cloud copy to the cloud save panel.
 */
using Newtonsoft.Json;

/// <summary>
/// The cloud save over the cloud store.
/// </summary>
public class RenmetraCloudSave : RenmetraCloudSaveAbstract {
	public override void Download(string playerId){
		God.SaveData();
		string cloud = CloudStore.Get(playerId);
		string local = Utils.GetJsonFromClass(God.userSaveData);
		if( cloud == null || cloud == local ){
			Resolve(playerId, local);
		}else{
			God.uiGlobal.uiCloudSave.Init(JsonConvert.DeserializeObject<UserSaveData>(cloud));
		}
	}

	public override void Resolve(string playerId, string json){
		CloudStore.Put(playerId, json);
	}
}
