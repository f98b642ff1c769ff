/*
 * Shows a bar of the player's progress toward a rival's score, but only once the player has at
 * least 53 buildings. SetRival fills in names, score and avatars and stores the starting gap.
 * UpdateRankingBar refills the bar. Once the player's XP reaches the rival's score, it spawns a
 * copter at most every five seconds and then moves to the next rival or hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISocialRanks : MonoBehaviour
{
    public Text name1;
    public Text name2;
    public Text points;

    public Image avatar1;
    public Image avatar2;
    public Image progress;

    public FBprofile rival;

    int startDiff;
    float lastCopter;

    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void SetRival(FBprofile fbp)
    {
        if (Game.statistics.getTotalBuildings() < 53)
        {
            return;
        }

        rival = fbp;

        name2.text = rival.name;
        points.text = Utils.formatNumberShort(rival.scores[TapRanking.scoreIndex]);

        if (FacebookCore.instance.me != null && !string.IsNullOrEmpty(FacebookCore.instance.me.picture))
        {
            God.connection.loadImage(FacebookCore.instance.me.picture, avatar1);
        }
        God.connection.loadImage(rival.picture, avatar2);

        startDiff = rival.scores[TapRanking.scoreIndex] - God.Perfil.XP;
        // Keeps the larger of the current gap and the saved one, so the bar keeps its starting gap
        // across sessions; the saved gap is reset to 0 when a rival is passed.
        startDiff = Mathf.Max(startDiff, PlayerPrefs.GetInt("socialranks-startdiff", 0));
        PlayerPrefs.SetInt("socialranks-startdiff", startDiff);

        UpdateRankingBar();

        gameObject.SetActive(true);
    }

    public void UpdateRankingBar()
    {
        if (rival == null)
        {
            return;
        }
        // Example: starting gap 1000, rival score 5000 and XP 4600 give 1 - 400/1000 = 0.6.
        progress.fillAmount = 1f - ((float)rival.scores[TapRanking.scoreIndex] - God.Perfil.XP) / startDiff;

        if (rival.scores[TapRanking.scoreIndex] <= God.Perfil.XP)
        {
            if (lastCopter + 5f < Time.realtimeSinceStartup)
            {
                Game.instance.airControl.GenerateCopter(rival);
                lastCopter = Time.realtimeSinceStartup;
            }
            FBprofile newrival = Game.instance.tapRanking.FindNextRival();
            PlayerPrefs.SetInt("socialranks-startdiff", 0);
            if (newrival != null)
            {
                SetRival(newrival);
            }
            else
            {
                rival = null;
                gameObject.SetActive(false);
            }
        }
    }

    public void Show()
    {
        if (Game.statistics.getTotalBuildings() >= 53 && rival != null)
        {
            gameObject.SetActive(true);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
