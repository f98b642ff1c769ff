/*
 * Runs a timed roulette that wins or loses a percentage of the player's gold. On open, the stored
 * last-spin time decides whether a spin is allowed; while it is not, Update refreshes the
 * countdown until UpdateLeftTime re-enables the button. A spin saves the time, picks one of eight
 * 45-degree slots and animates the wheel, then OnRouleteEnd applies that slot's percentage.
 * Diamond upgrades raise the level, which scales the winning slots and doubles the next price.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

public class UIRoulette : UIBase
{
	/// <summary>
	/// Slot percentages in wheel order: positive entries win, negative ones lose, and only positive
	/// ones grow with upgrades.
	/// </summary>
	static int[] percentagePrizesBase = new int[] {15, -20, 15, -45, 30, -10, 50, -25};
	public int nextImprovePrice = 5;
	public Button botonTirar;
	public Text textoTirar;
	public Text textoNextPrecio;
	public Text[] premios;
	public RectTransform ruleta;
	public Animator animatorPrize;
	public Text animatorText;
	public Color winColor;
	public Color loseColor;
	public DateTime lastRuleta;
	private bool puedeTirar = false;
	private Vector3 vectorDest = Vector3.zero;
	private int destinyRotation;
	private int[] percentagePrizes;
	private float timeCount  = 0f;

	void Start()
	{
        
	}
	
	// Update is called once per frame
	void Update()
	{
		/* Actualizamos el cartel de la ruleta */
		if (timeCount + 1f < Time.timeSinceLevelLoad && !puedeTirar && gameObject.activeSelf) {
			UpdateLeftTime();
			timeCount = Time.timeSinceLevelLoad;
		}
	}

	public override void OnUIOpen()
	{		
		string stringLastRule = PlayerPrefsEncrypted.GetString("cityfools-last-ruleta", string.Empty);
		if (!string.IsNullOrEmpty(stringLastRule))
		{
			lastRuleta = DateTime.Parse(stringLastRule);
			// Otherwise lastRuleta keeps the parsed time, so UpdateLeftTime can count down from
			// it.
			if (DateTime.Now.Subtract(lastRuleta).TotalSeconds > Configuration.secondsToNewRoulette)
			{
				ActivateButton();
			}
			else
			{
				DesctivateButton();
			}
		}
		else
		{
			ActivateButton();
		}
		// The price doubles per level, so at level 3 it is eight times the base.
		nextImprovePrice = (int) (Configuration.improveRouletteBase * Mathf.Pow(2, God.activations.roulete));
		textoNextPrecio.text = Utils.formatNumber(nextImprovePrice);
		ruleta.localRotation = Quaternion.Euler(0f, 0f, destinyRotation);
		ReloadPremios();
	}
	
	public void ActivateButton()
	{
		puedeTirar = true;
		// The epoch value marks that no cooldown is running, which makes UpdateLeftTime return
		// early.
		lastRuleta = Utils.UnixEpoch;
		textoTirar.text = LocaleManager.getLiteral("tirar_ruleta");
		botonTirar.interactable = true;
	}

	public void DesctivateButton()
	{
		puedeTirar = false;
		botonTirar.interactable = false;
	}

	public void UpdateLeftTime()
	{
		if (lastRuleta == Utils.UnixEpoch)
		{
			return;
		}

		// For example, with a 3600-second cooldown and 600 seconds elapsed, 3000 seconds are
		// shown.
		int secondsLeft = Configuration.secondsToNewRoulette - (int) DateTime.Now.Subtract(lastRuleta).TotalSeconds;
		textoTirar.text = LocaleManager.getLiteral("rulette_wait") + "\n" + Utils.formatTimeCounter(secondsLeft);
		
		if (secondsLeft <= 0)
		{
			ActivateButton();
		}
	}

	public override void OnUIClose()
	{
		
	}

	public void ReloadPremios()
	{
		percentagePrizes = new int[8];
		for (int i = 0; i < percentagePrizesBase.Length; i++)
		{
			if (percentagePrizesBase[i] > 0)
			{
				// Winning slots scale by one plus half the level, truncated: at level 1, 15
				// becomes 22 and 50 becomes 75.
				percentagePrizes[i] = (int) (percentagePrizesBase[i] * (1 + God.activations.roulete / 2f));
			}
			else
			{
				percentagePrizes[i] = percentagePrizesBase[i];
			}
			premios[i].text = percentagePrizes[i] + "%";
			if (percentagePrizes[i] > 0)
			{
				premios[i].color = winColor;
			} 
			else 
			{
				premios[i].color = loseColor; 
			}
		}
	}

	public void ButtonTirar()
	{
		lastRuleta = DateTime.Now;
		PlayerPrefsEncrypted.SetString("cityfools-last-ruleta", lastRuleta.ToString());

		DesctivateButton();

		// This is always a multiple of 45 from 0 to 315; a draw of 10 gives 450 % 360 = 90.
		destinyRotation = (45 * UnityEngine.Random.Range(0, 100)) % 360;

		// Adds 1800 degrees, five full turns, before stopping on the chosen angle.
		vectorDest.z = 1800 + destinyRotation;

		Hashtable parametros = new Hashtable();
		parametros.Add("time", 4f);
		parametros.Add("rotation", vectorDest);
		parametros.Add("easetype", iTween.EaseType.easeInOutQuad);
		parametros.Add("oncomplete", "OnRouleteEnd");
		parametros.Add("oncompletetarget", this.gameObject);
		iTween.RotateTo(ruleta.gameObject, parametros);

		God.sound.playSound("roulette_spin");
	}

	public void OnRouleteEnd()
	{
		// Each slot spans 45 degrees, so an angle of 90 picks slot 2.
		int prizeIndex = (destinyRotation % 360) / 45;
		int porcentaje = percentagePrizes[prizeIndex];

		if (porcentaje > 0)
		{
			// The amount is a share of current gold: 1000 gold at 22% awards 220.
			float cantidadGanada = God.cashGold.Get() * (Mathf.Abs(porcentaje) / 100f);
			God.cashGold.awardCash(cantidadGanada);
			animatorText.text = Utils.formatNumberShort(cantidadGanada);
			animatorPrize.Play("rouletteprize");
			God.sound.playSound("roulette_win");
        }
		else
		{
			float cantidadPerdida = God.cashGold.Get() * (Mathf.Abs(porcentaje) / 100f);
			God.cashGold.spendCash(cantidadPerdida, null);
			animatorText.text = Utils.formatNumberShort(cantidadPerdida);
			animatorPrize.Play("roulettelose");
		}
	}

	public void ButtonBuyRoulette()
	{
		// Level, prices and prize texts change only once the diamond spend reports success.
		God.cashDiamonds.spendCash(nextImprovePrice, delegate(bool ok) {
			if (ok)
			{
				God.activations.roulete++;
				God.SaveActivations();
				ReloadPremios();
				
				// Tracking
				Tracker.trackCoinsSpendEvent("roulette" + God.activations.roulete, 1);
				
				nextImprovePrice = (int) (Configuration.improveRouletteBase * Mathf.Pow(2, God.activations.roulete));
				textoNextPrecio.text = Utils.formatNumber(nextImprovePrice);
				
			}
		});
	}
	
	public override void ButtonCloseUI()
	{
		Tracker.trackButton("roulette");
		base.ButtonCloseUI();
	}
}
