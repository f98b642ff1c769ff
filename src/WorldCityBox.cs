/*
 * One friend row in the world ranking. Init shows the name, rank, city and avatar, and then
 * RefreshFriendRequest looks for a pending request from that friend. With such a request, the row
 * shows a give-star or get-star button in place of the city; the buttons answer the request and
 * delete it.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook;

public class WorldCityBox : MonoBehaviour {
	public Image avatar;
	public Text nombre;
	public Text pos;
	public Text city;
	public Button getStar;
	public Button giveStar;
	private FBprofile friend;
	private FBrequest request;

	public void Init(FBprofile fr)
	{
		friend = fr;
		if (friend != null) {
			nombre.text = friend.name;
			pos.text = friend.rank + ".";
			int cityIndex = 0;
			try {
				// If the score can't be read, index 0 is used.
				cityIndex = friend.scores[UIWorld.scoreIndex];
			}catch (System.Exception){}
			// The index wraps around the name list; with 10 names, a score of 12 shows name 2.
			city.text = LocaleManager.getLiteral(Game.prestige.cityNames[cityIndex % Game.prestige.cityNames.Length]);
			God.connection.loadImage(friend.picture, avatar);
		} else {
			nombre.text = "...";
			city.text = "?";
			pos.text = "-";
		}
		RefreshFriendRequest();
	}

	private void RefreshFriendRequest()
	{
		request = null;
		// Only the first matching request is used; a null friend matches none, so the city text
		// stays.
		foreach (FBrequest urlReq in FacebookCore.instance.requests)
		{
			if (friend != null && urlReq.from_id == friend.id)
			{
				request = urlReq;
				break;
			}
		}

		giveStar.gameObject.SetActive(false);
		getStar.gameObject.SetActive(false);
		city.gameObject.SetActive(false);
		if (request != null)
		{
			if (request.type == FacebookCity.RequestTypeAskStar)
			{
				giveStar.gameObject.SetActive(true);
			}
			if (request.type == FacebookCity.RequestTypeGiveStar)
			{
				getStar.gameObject.SetActive(true);
			}
		}
		else
		{
			city.gameObject.SetActive(true);
		}
	}

	public void ButtonGetStar()
	{
		God.cashDiamonds.awardCash(1);
		God.sound.playSound("new_diamond");
		God.ui.hud.ShowDiamondAppear();
		// The button stays disabled until the delete callback re-reads requests, which blocks a
		// second claim in the meantime.
		getStar.interactable = false;
		FacebookCore.instance.DeleteRequest(request, delegate(FBResult result) {
			RefreshFriendRequest();
			getStar.interactable = true;
		} );
		Tracker.trackCoinsRewardEvent("Facebook-Request", 1);
		Tracker.trackSocial("Facebook-Request", "get gift");
	}

	public void ButtonGiveStar()
	{
		((FacebookCity) FacebookCore.instance).sendFriendGiveStar(request.from_id);
		God.sound.playSound("facebook_request");
		// The button is re-enabled only after the delete callback has refreshed the row.
		giveStar.interactable = false;
		FacebookCore.instance.DeleteRequest(request, delegate(FBResult result) {
			RefreshFriendRequest();
			giveStar.interactable = true;
		});
		Tracker.trackSocial("Facebook-Request", "accept request");
	}
}
