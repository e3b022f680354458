/*
 * Regenerates crystals over time and keeps the timer across sessions. Start first refills on a new
 * calendar day, then credits the whole periods since the stored LastCrystal timestamp, and runs a
 * one-second Tick loop while below the cap. Each tick advances elapsedTime, grants a crystal per
 * full period and refreshes the Map display, and resuming from pause repeats the catch-up.
 */
using UnityEngine;
using System;
using System.Collections;

public class CrystalCounter : MonoBehaviour {

	private DateTime currentDate;
	private DateTime oldDate;
	private int elapsedTime;
	public bool running;

	void Awake () {
		DontDestroyOnLoad(gameObject);
		Game.Manager.CrystalTimer = this;
		// Creating the timestamp here means CheckLastCrystal always finds a value to parse.
		if (!PlayerPrefs.HasKey("LastCrystal")) SetNewTimestamp();
	}

	void Start () {
		CheckDateForCrystals ();
		CheckLastCrystal ();
		if(Game.Manager.Crystals<Game.Manager.CrystalsMax) {
			running = true;
			StartCoroutine(Tick());
		}
	}
	
	private void CheckLastCrystal () {
		currentDate = System.DateTime.Now;
		long old = Convert.ToInt64(PlayerPrefs.GetString("LastCrystal"));
		var sysDate = DateTime.FromBinary(old);
		TimeSpan result = currentDate.Subtract(sysDate);
		// The cast applies to TotalMinutes before the division, so only whole periods count: with
		// crystalTime 10 and 25.5 minutes passed, crystalsOver is 2 and elapsedTime becomes 1530 %
		// 600 = 330.
		int crystalsOver = (int)result.TotalMinutes/Game.Manager.crystalTime;
		if (Game.Manager.Crystals + crystalsOver >= Game.Manager.CrystalsMax) {
			Game.Manager.GainCrystals(Game.Manager.CrystalsMax - Game.Manager.Crystals);
		} else Game.Manager.GainCrystals(crystalsOver);
		elapsedTime = (int)(result.TotalSeconds % (Game.Manager.crystalTime*60));
		// The stored timestamp moves to now only once a full period has passed.
		if(crystalsOver >= 1) SetNewTimestamp();
		if (Application.loadedLevelName == "Map") UpdateUI ();
	}
	
	private void SetNewTimestamp () {
		PlayerPrefs.SetString("LastCrystal", System.DateTime.Now.ToBinary().ToString());	
	}
	
	public IEnumerator Tick () {
		yield return new WaitForSeconds(1);
		CrystalTick ();
	}
	
	private void CrystalTick () {
		elapsedTime++;
		if (elapsedTime >= 60*Game.Manager.crystalTime) {
			if (Game.Manager.Crystals +1 <= Game.Manager.CrystalsMax) {
				Game.Manager.GainCrystals(1);
				Game.Manager.Sound.Play(sfx.CrystalRecharge);
			}
			elapsedTime = 0;
			SetNewTimestamp ();
		}
		if (Application.loadedLevelName == "Map") UpdateUI ();
		if (running) StartCoroutine(Tick());
	}
	
	public void UpdateUI () {
		// Shows the time left in the period: with crystalTime 10 and elapsedTime 330, this gives
		// 04:29, and the bar is scaled to 0.55.
		var minute = Game.Manager.crystalTime - (elapsedTime/60) - 1;
		var second = 60 - (elapsedTime % 60) - 1;
		Game.Manager.Map.crystalCounter.text = minute.ToString("0#")+":"+second.ToString("0#");
		Game.Manager.Map.crystalBar.localScale=new Vector3((float)elapsedTime/(float)(Game.Manager.crystalTime*60),1);
	}
	
	public void ResetCounter () {
		SetNewTimestamp ();
		elapsedTime = 0;
		running = true;
		StartCoroutine(Tick());
	}
	
	private void CheckDateForCrystals () {
		int oldDayOfYear = PlayerPrefs.GetInt ("DayOfYear");
		int oldYear = PlayerPrefs.GetInt ("Year");
		// In a new year the old day counts as 0, so any day is later; on a first run both saved
		// values default to 0, which also triggers the refill.
		if (DateTime.Now.Year > oldYear ) oldDayOfYear = 0;
		if (DateTime.Now.DayOfYear > oldDayOfYear ) {
			Game.Manager.GainCrystals(Game.Manager.CrystalsMax-Game.Manager.Crystals);
			Game.Manager.showWelcomePopUp = true;
		}
		PlayerPrefs.SetInt ("Year",DateTime.Now.Year);
		PlayerPrefs.SetInt ("DayOfYear",DateTime.Now.DayOfYear);
	}

	void OnApplicationPause(bool state) {
		if (state == false) {
			CheckLastCrystal ();
		} 
	}
}
