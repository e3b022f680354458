/*
 * Makes a sprite act as a button. Taps are detected in Update for touch, and in OnMouseDown for
 * the mouse when Game.Manager.pc is set. Both run TapAction, which plays a sound and then matches
 * the GameObject's name to the Game.Manager call for that action. The slide menu button also
 * registers itself and glides toward gotoCords in FixedUpdate while moving is set. Renaming a
 * GameObject changes or removes its action, since names are matched exactly.
 */
using UnityEngine;

public class Button : MonoBehaviour {
	public bool moving;
	public Vector3 initCords;
	public Vector3 gotoCords;
	
	private float speed;
	
	void TapAction(){
		// The sound is chosen before the action: Crown plays its own sound, SlideMenu and Pork
		// stay silent, and every other name, including empty and unknown ones, plays a click.
		if (name == "Crown"){
			Game.Manager.Sound.Play (sfx.Crystal);
		} else if (name == "SlideMenu" || name == "Pork"){
			// no sound
		} else {
			Game.Manager.Sound.Play (sfx.Click);
		}
		switch (name){
		case "SlideMenu":
			Game.Manager.SlideMenu ();
			break;
		case "Retry":
			// With achievements still pending, WantsToLeave receives this button's name instead of
			// the action running now; the same pattern guards Restart, MenuFromBattle, Back and
			// NextLevel(Game).
			if (Game.Manager.PopUp.achievementsToDo.Count == 0) {
				Game.Manager.Restart ();
			} else {
				Game.Manager.PopUp.WantsToLeave("Retry");
			}
			break;
		case "Restart":
			if (Game.Manager.PopUp.achievementsToDo.Count == 0) {
				// MenuFromBattle and Back call the same popup, but Restart first sets retry.
				Game.Manager.retry = true;
				Game.Manager.SurrenderPopUp(false);
			} else {
				Game.Manager.PopUp.WantsToLeave("Restart");
			}
			break;
		case "MenuFromBattle":
			if (Game.Manager.PopUp.achievementsToDo.Count == 0) {
				Game.Manager.SurrenderPopUp(false);
			} else {
				Game.Manager.PopUp.WantsToLeave("MenuFromBattle");
			}
			break;
		case "Deny":
			Game.Manager.RetryDeny ();
			break;
		case "Menu":
		case "ButtonPlay":
			Game.Manager.GotoMap ();
			break;
		case "Back":
			if (Game.Manager.PopUp.achievementsToDo.Count == 0) {
				Game.Manager.SurrenderPopUp(false);
			} else {
				Game.Manager.PopUp.WantsToLeave("Back");
			}
			break;
		case "Battle":
			Game.Manager.PrepairLoadLevel(Game.Manager.PopUp.lvl);
			break;
		case "InfoBook":
			Game.Manager.InstructionListPopUp();
			break;
		case "ShowAchievements":
			Game.Manager.AchievementListPopUp();
			break;
		case "BecnhmarkStart":
			Game.Manager.benchmarkMenu.StartGame();
			break;
		case "Crown":
			// Turning off kinematic mode hands the crown to the 2D physics simulation, which moves
			// it from here on.
			rigidbody2D.isKinematic = false;
			break;
		case "Benchmark":
			Game.Manager.GotoBenchmark();
			break;
		case "NextLevel(Game)":
			if (Game.Manager.PopUp.achievementsToDo.Count == 0) {
				Game.Manager.ShowNextLevel();
			} else {
				Game.Manager.PopUp.WantsToLeave("NextLevel(Game)");
			}
			break;
		case "Badge1":
		case "Badge2":
		case "Badge3":
			// Do nothing
			break;
		case "MapPopUp":
			Game.Manager.PopUp.Exit ();
			break;
		case "AchievementList":
			Game.Manager.AchievementProgress.Clicked();
			break;
		case "Line1":
		case "Line2":
		case "Line3":
		case "Line4":
		case "Line5":
		case "Line6":
		case "Line7":
		case "Line8":
		case "Line9":
		case "LineLock":
			// All nine Line buttons and the locked one lead to the same store item.
			Game.Manager.Store.ButtonPressed(storeItem.Line);
			break;
		case "Arrows":
		case "2)Hero":
			Game.Manager.Store.ButtonPressed(storeItem.HeroChance);
			break;
		case "3)Life":
			Game.Manager.Store.ButtonPressed(storeItem.Life);
			break;
		case "4)Crystal":
			Game.Manager.Store.ButtonPressed(storeItem.CrystalMax);
			break;
		case "5)Coins":
			Game.Manager.Store.ButtonPressed(storeItem.CoinRate);
			break;
		case "BuyCoins":
			Game.Manager.Store.ButtonPressed(storeItem.Coins);
			break;
		case "9)Cancel":
			Game.Manager.Store.PopUp.Exit();
			break;
		case "10)Upgrade":
			Game.Manager.Store.PopUp.Upgrade();
			break;
		case "11)Accept":
			Game.Manager.Store.PopUp.Accept();
			break;
		case "Store":
			Game.Manager.GotoStore();
			break;
		case "Pouch":
			Game.Manager.ResetGame();
			break;
		case "Pork":
			Game.Manager.UnlockAllLevels();
			break;
		case "HeroFire":
			Game.Manager.UpgradeAll();
			break;
		case "NextLevel":
			Game.Manager.PopUp.NextLevel();
			break;
		case "PreviousLevel":
			Game.Manager.PopUp.PreviousLevel();
			break;
		case "Tier1":
			// Tier names are passed straight through as item IDs to the store inventory.
			Soomla.StoreInventory.BuyItem("Tier1");
			break;
		case "Tier2":
			Soomla.StoreInventory.BuyItem("Tier2");
			break;
		case "Tier3":
			Soomla.StoreInventory.BuyItem("Tier3");
			break;
		case "Tier4":
			Soomla.StoreInventory.BuyItem("Tier4");
			break;
		case "AdBlock":
			Game.Manager.TryToBuyAdBlock();
			break;
		case "CoinsIcon":
			Game.Manager.showCoinBuy = true;
			Game.Manager.GotoStore();
			break;
		case "CrystalIcon":
			Game.Manager.Map.ShowCrystalPopUp();
			break;
		case "6)CrystalCancel":
			Game.Manager.Map.crystalPopUp.Exit();
			break;
		case "7)BuyCrystal":
			Game.Manager.CrystalPurchase(Game.Manager.Map.crystalPopUp.amount);
			break;
		case "Burger":
			Game.Manager.FreeCoins();
			break;
		case "MyAdd":
			Game.Manager.MyAd();
			break;
		case "Panty":
			Game.Manager.EnableAdBlock();
			break;
		case "Surrender":
			Game.Manager.Surrender();
			break;
		case "CancelSurrender":
			Game.Manager.SurrenderPop.Exit();
			break;
		case "FreeGold":
			Game.Manager.Store.FreeGold.Pop();
			break;
		case "FBLike":
			Game.Manager.FBHandler.Like();
			break;
		case "FBShare":
			Game.Manager.FBHandler.Share();
			break;
		case "FBBrag":
			Game.Manager.FBHandler.BragPressed();
			break;
		case "FBRequest":
			Game.Manager.FBHandler.Request();
			break;
		case "PopUpLock":
			Game.Manager.Store.PopUp.MoveLock();
			break;
		case "GuideListBattle":
			Game.Manager.Guide(first.Battle);
			break;
		case "GuideListChampion":
			Game.Manager.Guide(first.Champion);
			break;
		case "GuideListEnemyAttack":
			Game.Manager.Guide(first.EnemyAttack);
			break;
		case "GuideListWounded":
			Game.Manager.Guide(first.Wounded);
			break;
		case "GuideListMap":
			Game.Manager.Guide(first.Map);
			break;
		case "GuideListStore":
			Game.Manager.Guide(first.Store);
			break;
		case "GuideListArcher":
			Game.Manager.Guide(first.Archer);
			break;
		case "GuideListMage":
			Game.Manager.Guide(first.Mage);
			break;
		case "GuideListMedic":
			Game.Manager.Guide(first.Medic);
			break;
		case "GuideListAchievement":
			Game.Manager.Guide(first.Achievement);
			break;
		case "ExitInstructionList":
			Game.Manager.InstructionListPop.Exit();
			break;
		case "EndScene":
		case "About":
			Game.Manager.GotoCredits();
			break;
		case "MapDoor":
			Game.Manager.GotoEndScene();
			break;
		case "RalvenorLink":
			Game.Manager.RalvenorLink();
			break;
		case "CreditScene":
			Game.Manager.GotoMap();
			break;
		case "1)Traptics":
			Game.Manager.MyAd();
			break;
		case "LeaderBoard":
			Game.Manager.ShowLeaderBoard();
			break;
		case "FbHiShare":
			Game.Manager.FBHandler.HiScoreShare();
			break;
		case "":
			// do nothing
			break;
		default:
			break;
		}
    }
	
	void Start(){
		if (name == "SlideMenu"){
			// The slide menu registers itself, moves three times as fast, and is pinned to the
			// top-left corner of the screen at depth 9. It is then shifted left by an amount that
			// depends on whether the Game scene is loaded.
			Game.Manager.slideMenu = this;
			speed = Game.Manager.speed*3;
			transform.position = Camera.main.ScreenToWorldPoint(new Vector3(0, Screen.height, 9f));
			if (Application.loadedLevelName == "Game"){
				transform.localPosition -= new Vector3(2.25f, 0);
			} else {
			     transform.localPosition -= new Vector3(1.1f, 0);
			}
		} else {
			speed = Game.Manager.speed;
		}
		// The start position is recorded after any placement above.
		initCords = transform.position;
	}
	
	void Update () {
		if (Input.touchCount >= 1){
		  	// Touch began, cache the location
			if (Input.GetTouch(0).phase == TouchPhase.Began){
				// Only the first touch is tested, in the frame it begins; OverlapPoint returns one
				// collider at that world point, so a button under another collider is not
				// triggered.
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position); 
				if (collider2D == Physics2D.OverlapPoint (new Vector2(pos.x, pos.y))){
					TapAction();
				}
			}
		}
	}
	
	void FixedUpdate() {
		if (moving){
			Move ();
		}
	}
	
	void Move(){
		// Lerp moves a fixed fraction of the remaining distance each physics step, slowing as it
		// nears; example: fixedDeltaTime 0.02 and speed 5 cover 10% of the gap per step.
		transform.position = Vector3.Lerp(transform.position, gotoCords, Time.fixedDeltaTime * speed);
		
		// V3Equal decides when the glide counts as finished, and then moving is cleared.
		if (Game.Manager.V3Equal(transform.position, gotoCords)){
			moving = false;
		}
	}
	public void OnMouseDown () {
	    // Mouse clicks act only when the pc flag is set; touches go through Update.
	    if (Game.Manager.pc){
			TapAction();		
		}
    }
}
