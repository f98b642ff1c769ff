/*
 * Rebuilds the friend ranking on each open and marks tower positions with profile pictures. Friend
 * rows follow the score list order, and the player's own row goes in front of the first friend
 * whose score is not above the player's prestige count, or at the end. A successful star request
 * disables the ask button for six hours.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIWorld : UIBase
{
    public static int scoreIndex = 0;
	
	public Transform container;
	public GameObject boxPrefab;
	public Button askStarsButton;
	
	private List<GameObject> previousRows;
	public GameObject[] cityPositions;



	public override void OnUIOpen()
	{
		if (previousRows != null)
		{
			foreach (GameObject obj in previousRows)
			{
				// Destroy takes effect at the end of the frame, so the row is detached first to
				// leave the container's layout at once.
				obj.transform.SetParent(null);
				Destroy(obj);
			}
            previousRows.Clear();
        }
        else
        {
            previousRows = new List<GameObject>();
        }

        GameObject newObj;
        WorldCityBox worldCityBox;
        int times = CloudScore.m_FriendScores.Count;

		/* We show our position for the tower */
		if (cityPositions.Length > Game.prestige.prestigeCount && cityPositions[Game.prestige.prestigeCount] != null)
		{
            cityPositions[Game.prestige.prestigeCount].SetActive(true);
            Image imgCity = cityPositions[Game.prestige.prestigeCount].transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();
			God.connection.loadImage(FacebookCore.instance.me.picture, imgCity);
        }

		bool addedMe = false;
		for (int i = 0; i < times; i++)
		{
			FBprofile fri = CloudScore.m_FriendScores[i];
			// Ties put the player first. With friend scores 5, 3, 1 and a prestige count of 3, the
			// player is rank 2 and the friends are ranks 1, 3 and 4.
			if (!addedMe && fri.scores[scoreIndex] <= Game.prestige.prestigeCount)
			{
				/* We add me and the next one */
				FBprofile me = FacebookCore.instance.me;
				me.scores[scoreIndex] = Game.prestige.prestigeCount;
				me.rank = i+1;
				newObj = (GameObject) Instantiate(boxPrefab, Vector3.zero, Quaternion.identity);
				newObj.transform.SetParent(container, false);
				worldCityBox = newObj.GetComponent<WorldCityBox>();
				worldCityBox.Init(me);
				addedMe = true;
				previousRows.Add(newObj);
			}
			/* We add my friend normal */
			newObj = (GameObject) Instantiate(boxPrefab, Vector3.zero, Quaternion.identity);
			newObj.transform.SetParent(container, false);
			worldCityBox = newObj.GetComponent<WorldCityBox>();
			if (addedMe) {
				// Once the player's row is in, each later friend moves down one rank.
				fri.rank = i+2;
				previousRows.Add(newObj);
			} else {
				fri.rank = i+1;
				previousRows.Add(newObj);
			}
			worldCityBox.Init(fri);

			previousRows.Add(newObj);

			/* We show him in the tower */
			int cityIndex = cityPositions.Length + 1;
			try {
				cityIndex = fri.scores[scoreIndex];
			} catch (System.Exception)
			{
			}
			if (cityPositions.Length > cityIndex && cityPositions[cityIndex] != null)
			{
				cityPositions[cityIndex].SetActive(true);
				Image imgCity = cityPositions[cityIndex].transform.GetChild(0).transform.GetChild(0).GetComponent<Image>();
				God.connection.loadImage(fri.picture, imgCity);
			}
		}

		if (!addedMe)
		{
			/* We add me at the end */
			FBprofile me = FacebookCore.instance.me;
			me.scores[scoreIndex] = Game.prestige.prestigeCount;
			me.rank = times+1;
			newObj = (GameObject) Instantiate(boxPrefab, Vector3.zero, Quaternion.identity);
			newObj.transform.SetParent(container, false);
			worldCityBox = newObj.GetComponent<WorldCityBox>();
			worldCityBox.Init(me);
			previousRows.Add(newObj);
			addedMe = true;
		}
		
		askStarsButton.interactable = true;
		string stringCanAsk = PlayerPrefs.GetString("Start-FacebookCanAskStars", string.Empty);
		if (!string.IsNullOrEmpty(stringCanAsk))
		{
			DateTime lastAsk = DateTime.Parse(stringCanAsk);
			// Hours are truncated: 5.9 hours counts as 5 and keeps the button disabled.
			int hours = (int) DateTime.Now.Subtract(lastAsk).TotalHours;
			if (hours < 6)
			{
				askStarsButton.interactable = false;
			}
		}
	}
	
	public override void OnUIClose()
	{
		// Requests are reloaded on close so the pending request lists stay current.
		FacebookCore.instance.LoadRequests();
	}

	public void ButtonRequestStars()
	{
		((FacebookCity) FacebookCore.instance).sendFriendAskStar(null, delegate(string data, bool success) {
			// A reply counts only if it succeeded and does not report a cancelled dialog.
			if (success && !data.Contains("\"cancelled\":true")) {
				PlayerPrefs.SetString("Start-FacebookCanAskStars", DateTime.Now.ToString());
				askStarsButton.interactable = false;
				God.sound.playSound("facebook_request");
			}
		});
		Tracker.trackSocial("Facebook-Request", "send stars request");
	}
}
