/*
 * Popup showing a social profile's name, score and avatar.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIDialogCopter : MonoBehaviour {

	public Text userName;
	public Text userPoints;
	public Image userAvatar;
	public Sprite defaultAvatar;

	private FBprofile profile;

	/// <summary>
	/// A null profile still opens the dialog and leaves the earlier texts in place. The score shown
	/// is the one at TapRanking.scoreIndex.
	/// </summary>
	public void OpenDialog(FBprofile pr){
		profile = pr;
		if(profile != null){
			userName.text = profile.name;
			userPoints.text = Utils.formatNumberShort(profile.scores[TapRanking.scoreIndex]);
			God.connection.loadImage (profile.picture, userAvatar);
		}
		gameObject.SetActive(true);
	}

	/// <summary>
	/// Puts the default sprite back, so the next opening does not start with this profile's
	/// picture.
	/// </summary>
	public void CloseDialog(){
		gameObject.SetActive(false);
		userAvatar.sprite = defaultAvatar;
	}



}
