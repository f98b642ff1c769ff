/*
 * Settings panel that shows sign-in or game-services buttons depending on login state, and a sound
 * toggle whose label and sprite follow the sound state. Its other buttons open the history,
 * credits, statistics, leaderboard or achievements, or restart the tutorial, and most of them
 * record a tracker event.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISettings : UIBase
{
	public GameObject ButtonGooglePlus;
	public GameObject gameServicesButtons;
	public Text ButtonGooglePlusText;
	public Text textSound;
	public Image imageSound;
	public Sprite spriteSoundOn;
	public Sprite spriteSoundOff;

	public override void OnUIOpen()
	{
		/* Comprobamos si estamos logueados */
		if (GameServicesBase.isLoggedGames())
		{
			// When signed in, the services buttons replace the sign-in button; when signed out, it
			// is the reverse.
			ButtonGooglePlus.SetActive(false);
			gameServicesButtons.SetActive(true);
		}
		else
		{
			ButtonGooglePlus.SetActive(true);
			gameServicesButtons.SetActive(false);
		}
		
		// The label and sprite are set from the current state on each open, so they match changes
		// made elsewhere.
		if (God.sound.soundEnabled)
		{
			textSound.text = LocaleManager.getLiteral("sound_on");
			imageSound.sprite = spriteSoundOn;
		}
		else
		{
			textSound.text = LocaleManager.getLiteral("sound_off");
			imageSound.sprite = spriteSoundOff;
		}
		
		ButtonGooglePlusText.text = LocaleManager.getLiteral("google_plus_signin");
	}

	/* Open the history */
	public void ButtonOpenHistory()
	{
		God.ui.OpenUI(God.ui.uiHistory);
		Tracker.trackButton("settings_history");
	}

	/* Open the credits of the game */
	public void ButtonOpenCredits()
	{
		God.ui.OpenUI(God.ui.uiCredits);
		Tracker.trackButton("settings_credits");
	}

	/* login or logout */
	public void ButtonGameServicesLogin()
	{
		if (!GameServicesBase.isLoggedGames())
		{
			GameServicesBase.signInGames();
			// Sign-in is only started when the player is not already logged in, and the flag is
			// set along with it.
			God.HasToCheckGameServicesStart = true;
		}
		Tracker.trackButton("settings_sign_in");
		// The panel closes whether or not a sign-in was started.
		base.ButtonCloseUI();
	}
	
	/* Pressed show Leaderboard */
	public void ButtonOpenLeaderboard()
	{
		GameServicesBase.showLeaderBoard(GameServicesCity.LEADERBOARD_ID);
		Tracker.trackButton("settings_leaderboard");
	}

	/* Pressed show Achievements */
	public void ButtonOpenAchievements()
	{
		GameServicesBase.showAchievements();
		Tracker.trackButton("settings_achievements");
	}

	/* Pressed restart tutorial */
	public void ButtonReactivateTutorial()
	{
		Game.instance.tutorial.RestartTutorial();
		Tracker.trackButton("settings_tutorial");
		base.ButtonCloseUI();
	}

	/* Pressed open statistics */
	public void ButtonOpenStatistics()
	{
		God.ui.OpenUI(God.ui.uiStatistics);
	}

	/* Turn On and off the sound */
	public void ButtonChangeSound()
	{
		// Each press flips the state and also stops or starts the music to match.
		if (God.sound.soundEnabled)
		{
			textSound.text = LocaleManager.getLiteral("sound_off");
			imageSound.sprite = spriteSoundOff;
			God.sound.setSoundState(false);
			God.sound.stopMusic();
		}
		else
		{
			textSound.text = LocaleManager.getLiteral("sound_on");
			imageSound.sprite = spriteSoundOn;
			God.sound.setSoundState(true);
			God.sound.playMusic();
		}
	}
}
