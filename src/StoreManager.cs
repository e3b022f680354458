/*
 * Runs the upgrade store screen. It registers with Game.Manager, pins the coin panels to the
 * bottom corners, and starts the in-app billing service. Initialize redraws the army-height lines,
 * stat labels and locks, and StorePopUp.Exit calls it again after each purchase popup closes.
 * ButtonPressed opens that popup. Coin rewards for like and share spawn coins, then collect them
 * after a second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoreManager : MonoBehaviour {
	#region Attributes
	public StorePopUp PopUp;
	public FreeGoldPopUp FreeGold;
	public List<SpriteRenderer> lines;
	public GameObject rulers, heroButton, heroLock, lifeButton, lifeLock, coinButton, coinLock, lineLock;
	public TextMesh myCoins, coins, life, heroChance, crystalsMax, heroLockLvl, lifeLockLvl, coinLockLvl, lineLockLvl;
	#endregion

	//method to intialaize this stuff	
	void Awake() {
		Game.Manager.Store = this;
		GameObject obj = GameObject.Find("Graphics/6)MyCoins");
		obj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0,0,10));
		obj = GameObject.Find("Graphics/7)BuyCoins");
		obj.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,10));
	}

	//method to intialaize this stuff	
	void Start () {
		// Starts Soomla's in-app billing service in the background before the store UI is filled
		// in.
		Soomla.StoreController.StartIabServiceInBg();
		Initialize();
		if(Game.Manager.firstStore == 0) {
			Game.Manager.Guide(first.Store);
		}
	}

	#region Methods
	public void Initialize() {
		// Seven lines are drawn, so lines must hold at least seven entries. The line at ArmyHeight
		// blinks, the lines below are solid, coloured and have colliders off, and the lines above
		// are hidden. If ArmyHeight is 7 or more, no line blinks.
		for (int i = 0; i < 7; i++) {
			if(i == Game.Manager.ArmyHeight) {
				lines[i].enabled = true;
				lines[i].GetComponent<Animator>().enabled = true;
				lines[i].GetComponent<Animator>().SetTrigger("Blink");
			}  else if (i < Game.Manager.ArmyHeight) {
				lines[i].GetComponent<Animator>().enabled = false;
				lines[i].color = LineColour(i);
				lines[i].enabled = true;
				lines[i].collider2D.enabled = false;
			} else if (i > Game.Manager.ArmyHeight) {
				lines[i].enabled = false;
			} 
		}
		myCoins.text = Game.Manager.Coins.ToString();
		coins.text = "x " + Game.Manager.CoinRate.ToString();
		life.text = Game.Manager.Life.ToString() + "Hp";
		heroChance.text = Game.Manager.HeroChance.ToString() + "%";
		crystalsMax.text = Game.Manager.CrystalsMax.ToString();
		CheckLocks();
		rulers.SetActive(true);
		// The line-lock label is only shown if LockLine turned the lock on.
		if(lineLock.activeInHierarchy) {
			lineLockLvl.gameObject.SetActive(true);
		}
	}

	public void ButtonPressed(storeItem item) {
		if(Game.Manager.canTouch) {
			Game.Manager.dimm.StartDimm();
			// The rulers and lock label stay hidden while the popup is open, and Initialize turns
			// them back on.
			rulers.SetActive(false);
			lineLockLvl.gameObject.SetActive(false);
			PopUp.Initialize(item);
		}
	}

	/// <summary>
	/// On resume, coins are granted only if the handler's pending afterLogin action is like.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if(!pause) {
			if(Game.Manager.FBHandler.afterLogin == fbAction.like) {
				Game.Manager.FBHandler.LikeAward();
				FreeGold.DisableLike();
				LikeAwardCoins();
			} 
		}
	}

	Color32 LineColour(int lane) {
		// Lanes outside 0-6 stay white. Lanes 0 to 6 run from green through yellow to red.
		Color32 toColour = new Color32(255,255,255,255);
		switch(lane)
		{
			case 0:
    			toColour = new Color32(130,255,120,255);
    		break;
			case 1:
    			toColour = new Color32(170,255,120,255);
				break;
			case 2:
   				toColour = new Color32(210,255,120,255);
    		break;
			case 3:
				toColour = new Color32(240,255,120,255);
    		break;
			case 4:
    			toColour = new Color32(255,240,120,255);
    		break;
			case 5:
    			toColour = new Color32(255,210,120,255);
    		break;
			case 6:
    			toColour = new Color32(255,140,120,255);
    		break;
		}
		return toColour;
	}

	void CheckLocks() {
		LockLine(Game.Manager.Lvls.LineLock());
		Lock(heroButton, heroLock, heroLockLvl, heroChance, Game.Manager.Lvls.HeroLock());
		Lock(lifeButton, lifeLock, lifeLockLvl, life, Game.Manager.Lvls.LifeLock());
		Lock(coinButton, coinLock, coinLockLvl, coins, Game.Manager.Lvls.CoinLock());
		if(Game.Manager.Lvls.IsMax(storeItem.CrystalMax)) {
			crystalsMax.color = new Color32(0,140,40,255);
			crystalsMax.transform.FindChild("max").GetComponent<TextMesh>().color = new Color32(0,140,40,255);
		}
	}

	/// <summary>
	/// A positive lvl means the item is locked until that level: the button is hidden and the lock
	/// shows "lvl N". A value of -1 marks the item as maxed and turns its label green. Any other
	/// value leaves everything as it is.
	/// </summary>
	void Lock(GameObject button, GameObject theLock, TextMesh lvlLabel, TextMesh label, int lvl) {
		if(lvl > 0) {
			button.SetActive(false);
			theLock.SetActive(true);
			lvlLabel.text = "lvl "+lvl;
		} else if (lvl == -1) {
			label.color = new Color32(0,140,40,255);
		}
	}

	void LockLine(int lvl) {
		if(lvl > 0) {
			lineLock.SetActive(true);
			lineLockLvl.text = "lvl "+lvl;
			// The lock is placed over the line at ArmyHeight, the one that would be bought next.
			lineLock.transform.position = lines[Game.Manager.ArmyHeight].transform.position;
		}
	}

	public void LikeAwardCoins() {
		// Works like the map's brag award. likeAward coins are spawned at the origin and collected
		// after one second.
		for (int i = 0; i < Game.Manager.Lvls.likeAward; i++) {
			Game.Manager.NewCoin(Vector3.zero, false);
		}
		StartCoroutine(CoinCollectDelay());
	}

	public void ShareAwardCoins() {
		for (int i = 0; i < Game.Manager.Lvls.shareAward; i++) {
			Game.Manager.NewCoin(Vector3.zero, false);
		}
		StartCoroutine(CoinCollectDelay());
	}

	public IEnumerator CoinCollectDelay() {
		yield return new WaitForSeconds(1.0f);
		Game.Manager.CollectCoins();
	}
	#endregion
}
