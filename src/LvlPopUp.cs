/*
 * A level panel that works in two scenes, "Map" and "Game". On the map, PrepareForLevel fills it
 * with a level's label, enemy units, achievement goals and saved score, then slides it in. In a
 * battle, LevelEnd shows victory or defeat, saves a better score and queues newly earned
 * achievements. InitializeEntry and Exit only set targets and flags; FixedUpdate then eases the
 * panel, flag and buttons toward those targets until they arrive. FixGraphicsSize must run before
 * any entry, because it computes both the off-screen start positions and the on-screen goals.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LvlPopUp : MonoBehaviour {

	//Anchors
	public int lvl;
	public TextMesh levelLabel;

	//Units
	public List<SpriteRenderer> Units;

	//Flag
	public GameObject flag;

	//Battle
	public Button battle;
	public Button retry;
	public Button buttonBack;
	public Button backToMenu;
	public GameObject nextLevel;
	public GameObject previousLevel;

	//Logo
	public Animator logo;
	public SpriteRenderer logoSprite;

	//Collider
	public Collider2D col;

	//Monitors
	public bool visible;

	//Score
	public TextMesh score;
	public GameObject hiScoreShine;
	public TextMesh hiScore;
	public GameObject hiShare;

	//Achievements;
	public List<TextMesh> achievementLabels;
	public List<TextMesh> achievementResults;
	public List<Animator> badges;
	public List<Animator> badgeAchievements;

	//End results gui
	public SpriteRenderer victory;
	public SpriteRenderer defeat;
	public Animator effect;
	public GameObject achievements;
	public Cystal crystal;
	public TextMesh crystals;

	//Camera map
	private Vector3 initCords;
	private Vector3 buttonBattleInitCords;
	private Vector3 flagInintCords;

	/// <summary>
	/// Current targets; InitializeEntry points them at the goals below, Exit at the start
	/// positions.
	/// </summary>
	private Vector3 gotoCords;
	private Vector3 buttonBattleGotoCords;
	private Vector3 buttonRetryGotoCords;
	private Vector3 buttonBackGotoCords;
	private Vector3 flagGotoCords;

	private Vector3 goal;
	private Vector3 goalForBattleButon;
	private Vector3 goalForRetryButon;
	private Vector3 goalForBackButon;
	private Vector3 goalForFlag;

	/// <summary>
	/// Polled by FixedUpdate each step; each flag clears itself once its object reaches its target.
	/// </summary>
	private bool moving;
	private bool buttonBattleMoving;
	private bool buttonRetryMoving;
	private bool buttonBackMoving;
	private bool unfolding;

	public bool showingAchievements;

	//Achievements
	public List<achievement> achievementsToDo;
	/// <summary>
	/// Parallel to achievementsToDo: the same position holds the badge slot index, and both lists
	/// are always added to and removed from together.
	/// </summary>
	private List<int> achievementsToDoIndex;

	/// <summary>
	/// FixGraphicsSize comes first so positions exist before PrepareForLevel starts any movement;
	/// the lists must also exist before a level end can fill them.
	/// </summary>
	void Start () {
		FixGraphicsSize();

		Game.Manager.PopUp = this;

		achievementsToDo = new List<achievement>();
		achievementsToDoIndex = new List<int>();

		if(Game.Manager.gotoNextLevel && !Game.Manager.unlockedUnit){
			PrepareForLevel(Game.Manager.lastLevel + 1);
		}


	}

	public void FixGraphicsSize(){
		if (Application.loadedLevelName == "Map") {
			Rect rect = battle.GetComponent<SpriteRenderer>().sprite.rect;
			// Places the battle button just below the screen, e.g. Screen.height 800, sprite
			// height 100, scale 1, pixelToUnits 100 gives y = -(400 + 100) / 100 = -5.
			battle.transform.position = new Vector3(0, -((Screen.height / 2) + (rect.height * Game.Manager.scale)) / Game.Manager.pixelToUnits, -3);
			buttonBattleInitCords = battle.transform.position;

			// The goal sits at 0.8333333 of half the custom screen height below centre, e.g. 960
			// high and 100 units gives about -4.
			goalForBattleButon = new Vector3(battle.transform.position.x, -((Game.Manager.customScreenHeight / 2) * (0.8333333f)) / Game.Manager.pixelToUnits, -3);
		} else if (Application.loadedLevelName == "Game") {
			Rect rect = retry.GetComponent<SpriteRenderer>().sprite.rect;
			// Retry goes a sixth of the screen width left of centre and back the same distance
			// right; both use retry's sprite height to start below the screen.
			retry.transform.position = new Vector3(-(Screen.width / 6) / Game.Manager.pixelToUnits, -((Screen.height / 2) + (rect.height * Game.Manager.scale)) / Game.Manager.pixelToUnits, -3);

			goalForRetryButon = new Vector3( retry.transform.position.x, -((Game.Manager.customScreenHeight / 2)) * (0.8333333f) / Game.Manager.pixelToUnits, -3);

			buttonBack.transform.position = new Vector3((Screen.width / 6) / Game.Manager.pixelToUnits, -((Screen.height / 2) + (rect.height * Game.Manager.scale)) / Game.Manager.pixelToUnits, -3);

			goalForBackButon = new Vector3( buttonBack.transform.position.x, -((Game.Manager.customScreenHeight / 2)) * (0.8333333f) / Game.Manager.pixelToUnits, -3);

		}

		//Fix flag size
		flag.transform.localScale = new Vector3(1, 0, 1);
		flagInintCords = flag.transform.localScale;
		goalForFlag = Vector3.one;

		Rect rectFlag = flag.GetComponent<SpriteRenderer>().sprite.rect;
		// Parks the panel above the screen: half the custom height plus half the scaled flag
		// height plus 100 pixels, converted to units; the on-screen goal is the origin at z -2.
		transform.position = new Vector3(0, ((Game.Manager.customScreenHeight / 2)+((rectFlag.height * Game.Manager.scale) / 2) + 100f) / Game.Manager.pixelToUnits, -2);
		initCords = transform.position;

		goal = new Vector3(0, 0, -2);
	}

	//Function used to show the info/level load screen
	public void PrepareForLevel(int theLvl){
		Game.Manager.Map.CenterMapTo(theLvl);

		Game.Manager.canTouch = false;
		// Cleared so the automatic jump to the next level in Start is not repeated.
		Game.Manager.gotoNextLevel = false;

		lvl = theLvl;

		// The logo trigger is the level category name followed by "Idle".
		logo.SetTrigger(Game.Manager.Lvls.LevelCategory(lvl).ToString()+"Idle");

		levelLabel.text = "Level "+lvl.ToString();
		FixVisibleUnits(theLvl);
		FixVissibleAchievement(theLvl, false);

		if(Game.Manager.Map.mapDoor.activeInHierarchy)
			Game.Manager.Map.mapDoor.SetActive(false);

		// Runs before the collider is enabled, so InitializeEntry can tell a fresh opening
		// (collider off) from paging with the arrows while already open.
		InitializeEntry();

		col.enabled = true;

		if(PlayerPrefs.HasKey("Level"+lvl+"Score")){
			score.gameObject.SetActive(true);
			// Scores are stored encrypted under "Level"+lvl, with that same string as key; a
			// decrypted value of 0 is shown as "Hack Busted!" instead of a score.
			int savedScore = Game.Manager.Decrypt(PlayerPrefs.GetString("Level"+lvl+"Score"), "Level"+lvl);
			if(savedScore == 0)
				score.text = "Hack Busted!";
			else
				score.text = "Score: "+savedScore;
		}else{
			score.gameObject.SetActive(false);
		}

	}

	//In charge of animations for the camera
	public void InitializeEntry(){
		visible = true;

		gotoCords = goal;
		moving = true;

		flagGotoCords = goalForFlag;
		unfolding = true;
		
		if(Application.loadedLevelName == "Map"){
			if(lvl == 1){
				previousLevel.SetActive(false);
			}else{
				previousLevel.SetActive(true);
			}
			
			// Next arrow is hidden at level 20 or past the player's reached level, e.g. Level 5
			// hides it at lvl 5 (6 > 5) but shows it at lvl 4.
			if(lvl==20 || lvl+1 > Game.Manager.Level){ 
				nextLevel.SetActive(false);
			}else{ 
				nextLevel.SetActive(true);
			}

				// Only on a fresh opening: the Animator is switched off while both arrows are put
				// back at local zero, then switched on and sent "Wings".
				if(!col.enabled){
					battle.GetComponent<Animator>().enabled = false;
					
					nextLevel.transform.localPosition = Vector3.zero;
					previousLevel.transform.localPosition = Vector3.zero;
					
					battle.GetComponent<Animator>().enabled = true;
					battle.GetComponent<Animator>().SetTrigger("Wings");
				}

				buttonBattleGotoCords = goalForBattleButon;
				buttonBattleMoving = true;
		}else if(Application.loadedLevelName == "Game"){
			buttonRetryGotoCords = goalForRetryButon;
			buttonRetryMoving = true;

			buttonBackGotoCords = goalForBackButon;
			buttonBackMoving = true;
		}
	}

	//Load the stored level after load button is pressed
	public void LoadLevel(){
		Game.Manager.PrepairLoadLevel(lvl);
	}
	
	//Display messages after the level complete
	public void LevelEnd(){
		Game.Manager.canTouch = false;
		// The result screen always describes the last level played, not the one the panel last
		// showed.
		lvl = Game.Manager.lastLevel;

		levelLabel.text = "Level "+lvl.ToString();

		Game.Manager.dimm.StartDimm();

		InitializeEntry();

		Game.Manager.Sound.music.Stop();

		if(Game.Manager.won){
			buttonBack.GetComponent<Animator>().SetTrigger("Next");
			// The name matches the "NextLevel(Game)" case in WantsToLeave; the defeat branch
			// renames it "Back".
			buttonBack.name = "NextLevel(Game)";

			FixVissibleAchievement(lvl, true);

			victory.renderer.enabled = true;
			Game.Manager.Sound.Play(sfx.Victory);
			effect.SetTrigger( "Victory" );

			// Must run before Game.Manager.score is read below.
			Game.Manager.CalculateFinalScore();

			int newScore = Game.Manager.score;
			bool hasSend = false;

			// The stored score is replaced only by a strictly higher one, or written when none
			// exists; hasSend marks that a new score was saved.
			if(PlayerPrefs.HasKey("Level"+lvl+"Score")){
				int prevScore = Game.Manager.Decrypt(PlayerPrefs.GetString("Level"+lvl+"Score"), "Level"+lvl);

				//Highscore
				if(newScore > prevScore){
					hiScoreShine.SetActive(true);
					hiShare.SetActive(true);

					score.text = "Hi-Score: "+ newScore;
					PlayerPrefs.SetString("Level"+lvl+"Score", Game.Manager.Encrypt(newScore, "Level"+lvl));
					hiScore.text = string.Empty;

					hasSend = true;
				}else{
					score.text = "Score: "+ newScore;
					hiScore.text = "Hi-Score: "+prevScore;
				}
			}else{
				hiShare.SetActive(true);

				score.text = "Score: "+ newScore;
				PlayerPrefs.SetString("Level"+lvl+"Score", Game.Manager.Encrypt(newScore, "Level"+lvl));
				hiScore.text = string.Empty;

				hasSend = true;
			}

			// A newly saved score triggers a full SyncScores; otherwise only this level's score is
			// submitted.
			if(Game.Manager.googleGameOn && hasSend){
				Game.Manager.SyncScores();
			}else if(Game.Manager.googleGameOn){
				Game.Manager.GoogleSubmitScore(lvl, newScore);
			}			

		}else{
			buttonBack.GetComponent<Animator>().SetTrigger("Back");
			buttonBack.name = "Back";

			achievements.SetActive(false);
			score.gameObject.SetActive(false);
			crystal.transform.parent.gameObject.SetActive(true);			

			hiScore.text = string.Empty;

			crystals.text = Game.Manager.Crystals.ToString();

			defeat.renderer.enabled = true;
			Game.Manager.Sound.Play(sfx.Defeat);
			effect.SetTrigger( "Defeat" );
		}

		// With no crystals left, retry is renamed "Deny", which has no case in WantsToLeave, so
		// pressing it there does nothing.
		if(Game.Manager.Crystals <= 0)
			retry.name = "Deny";
		else
			retry.name = "Retry";
	}

	/// <summary>
	/// Starts the achievement display after a 0.5 s delay.
	/// </summary>
	public void CheckForAchievements(){
		showingAchievements = true;
		StartCoroutine(ShowNextAchievement());
	}
	
	/// <summary>
	/// The first press only starts the achievement display; later presses act on the button string,
	/// and unknown strings do nothing.
	/// </summary>
	public void WantsToLeave(string button){
		if(!showingAchievements){
			showingAchievements = true;
			ShowTheAchievement();
		}else{
			switch(button){
				case "Retry":
					Game.Manager.Restart();
				break;				
				
				case "Restart":
					Game.Manager.retry = true;
					Game.Manager.SurrenderPopUp(false);
				break;

				case "MenuFromBattle":
					Game.Manager.SurrenderPopUp(false);
				break;

				case "Back":
					Game.Manager.SurrenderPopUp(false);
				break;
				
				case "NextLevel(Game)":
					Game.Manager.ShowNextLevel();
				break;
			}
		}

	}
	
	//Coroutine to display the next achievement if unlocked
	public IEnumerator ShowNextAchievement(){
		yield return new WaitForSeconds(0.5f);
		ShowTheAchievement();
	}
	
	//Display coroutine method
	public void ShowTheAchievement(){
		// Takes the oldest queued achievement and its slot from both lists and animates one badge;
		// with nothing queued it calls CollectCoins instead.
		if(achievementsToDo.Count != 0){
			int index = achievementsToDoIndex[0];
			achievement type = achievementsToDo[0];
			achievementsToDo.RemoveAt(0);
			achievementsToDoIndex.RemoveAt(0);
			
			StartCoroutine(BadgeAnim(index, type));						
		}else{
			Game.Manager.CollectCoins();
		}
	}
	
	//Show the badge achievement and animate it
	public IEnumerator BadgeAnim(int index, achievement type){
		// The new badge shares the static slot's parent and flies to that slot's world position
		// two seconds after appearing.
		Badge badge = ((GameObject)Instantiate(Game.Manager.badge)).GetComponent<Badge>();
		badge.transform.parent = badges[index].transform.parent;
		badge.transform.localScale = Vector3.one;
		
		Game.Manager.Sound.Play(sfx.Achievement);
		
		badge.index = index;
		// Each badge takes two sorting orders, 2*index+2 and 2*index+3, so slot 0 uses 2 and 3,
		// above the static badge at 1, and badges never overlap.
		badge.sprite.sortingOrder = (2*index)+2;
		badge.achievementSprite.sortingOrder = (2*index)+3;

		badge.achievementAnim.SetTrigger(type.ToString());
		badge.badgeAnim.SetTrigger("State"+(index+1));

		badge.gotoCords = badges[index].transform.position;
		
		yield return new WaitForSeconds(2);
		badge.moving = true;
	}

	/// <summary>
	/// Reverses InitializeEntry: targets go back to the start positions, and touch is handed back
	/// to the map.
	/// </summary>
	public void Exit(){
		visible = false;

		Game.Manager.canTouch = true;
		
		gotoCords = initCords;
		moving = true;
		
		// battle is checked so Exit also works where no battle button is assigned; retry and back
		// are not moved back here.
		if(battle != null){
			buttonBattleGotoCords = buttonBattleInitCords;
			buttonBattleMoving = true;
			
			previousLevel.SetActive(false);
			nextLevel.SetActive(false);
		}
		
		if(col != null){
			col.enabled = false;
		}
		
		flagGotoCords = flagInintCords;
		unfolding = true;

		// Brings back the map door that PrepareForLevel hid, but only once Level is above 20.
		if(Application.loadedLevelName == "Map" && Game.Manager.Level > 20){
			Game.Manager.Map.mapDoor.SetActive(true);
		}
	}

	//Find out which units are to display according to beating levels
	private void FixVisibleUnits(int theLvl){
		// Hides all six, then shows one per enemy type in the army; repeated types just show the
		// same sprite again. Units must be ordered sword, spear, barbarian, archer, mage, medic.
		ClearUnits();
		foreach(unit enemyType in Game.Manager.Lvls.LevelEnemyArmy(theLvl)){
			switch(enemyType){
				case unit.sword: Units[0].renderer.enabled = true; break;
				case unit.spear: Units[1].renderer.enabled = true; break;
				case unit.barbarian: Units[2].renderer.enabled = true; break;
				case unit.archer: Units[3].renderer.enabled = true; break;
				case unit.mage: Units[4].renderer.enabled = true; break;
				case unit.medic: Units[5].renderer.enabled = true; break;
			}
		}
	}

	private void CrystalBreak(){

	}

	//Find out if any achievement is done
	private void FixVissibleAchievement(int theLvl, bool levelEnd){
		// i is the slot index shared by badges, badgeAchievements, achievementLabels and
		// achievementResults, so each needs as many entries as the level has achievements.
		int i = 0;
		foreach(MyAchievement achieve in Game.Manager.Lvls.LevelAchievements(theLvl)){		//Find which achievements that theLevel has
			DecolorizeDoneAchievements(achieve, i, theLvl);									//Recolorize done achievements
		
			if(levelEnd){																	//if level was ended
				bool success = false;

				switch(achieve.type){														//Check which achievement has been made
					case achievement.Assassin: success = Game.Manager.Lvls.Assassin(achieve.goal);break;
					case achievement.Barbarian: success = Game.Manager.Lvls.Barbarian(achieve.goal);break;
					case achievement.BountyHunter: success = Game.Manager.Lvls.BountyHunter(achieve.goal, achieve.target);break;
					case achievement.Executioner: success = Game.Manager.Lvls.Executionare(achieve.goal);break;
					case achievement.Knight: success = Game.Manager.Lvls.Knight(achieve.goal);break;				
					case achievement.Legionaire: success = Game.Manager.Lvls.Legionare(achieve.goal);break;
					case achievement.Rogue: success = Game.Manager.Lvls.Rogue(achieve.target);break;
					case achievement.Tactical: success = Game.Manager.Lvls.Tactical(achieve.goal);break;
				}

				if(success){
					// The unlock key "lvl"+lvl+type makes queuing, the coin reward and online
					// reporting happen only the first time.
					if(!PlayerPrefs.HasKey("lvl"+lvl+achieve.type.ToString())){		//See if the achievement is already unlocked / check
						PlayerPrefs.SetInt("lvl"+lvl+achieve.type.ToString(), 1);	//Save that the achievement is unlocked
						
						achievementsToDo.Add(achieve.type);							//Add to achievements to be shown
						achievementsToDoIndex.Add(i);								//Save index
						
						// The reward depends on the slot index, not on the achievement type.
						Game.Manager.GainCoins(Game.Manager.Lvls.AchievementReward(i));		//Add reward
						
						// Online report happens once per achievement type, saved only when it succeeds;
						// the Hero achievement is checked only after a type report completes.
						if(!PlayerPrefs.HasKey(Game.Manager.Lvls.GoogleGame[achieve.type.ToString()]) && Game.Manager.Lvls.CheckGlobalAchievement(achieve.type)){														//Online report
							Social.ReportProgress (Game.Manager.Lvls.GoogleGame[achieve.type.ToString()], 100.0f, (bool beenSuccess ) => {
	      				if(beenSuccess) PlayerPrefs.SetInt(Game.Manager.Lvls.GoogleGame[achieve.type.ToString()], 1);

	      				if(!PlayerPrefs.HasKey(Game.Manager.Lvls.GoogleGame["TheHero"]) && Game.Manager.Lvls.CheckHeroAchievement()){
	      					Social.ReportProgress (Game.Manager.Lvls.GoogleGame["TheHero"], 100.0f, (bool HeroSuccess ) => {
		      				if(HeroSuccess) PlayerPrefs.SetInt(Game.Manager.Lvls.GoogleGame["TheHero"], 1);
		     				});
	      				}
	     			});						
						}
					}

					// Set on every success, even for achievements unlocked before: slot 0 bronze,
					// 1 silver, 2 gold.
					if(i == 0)
						Game.Manager.scoreBronze = true;
					else if(i == 1)
						Game.Manager.scoreSilver = true;
					else if(i == 2)
						Game.Manager.scoreGold = true;
				}

				achievementResults[i].text = Game.Manager.Lvls.AchievementResult(achieve.type, achieve.goal, achieve.target);
				achievementLabels[i].text = Game.Manager.Lvls.AchievementResultLabel(achieve.type, achieve.goal, achieve.target);

				if(success){
					// Green for a met goal, red for a missed one.
					achievementResults[i].color = new Color32(65,120,65,255);
				}else{
					achievementResults[i].color = new Color32(130,60,60,255);
				}
			}else{
				// Before a battle only the goal label is shown; results are filled in only at
				// level end.
				achievementLabels[i].text = Game.Manager.Lvls.AchievementLabel(achieve.type, achieve.goal, achieve.target);
			}


			i ++;
		}
	}
	
	//Decolorize the achievements as well as out the state on the gr
	private void DecolorizeDoneAchievements(MyAchievement achieve, int i, int theLvl){
		// Unlocked slots show state i+1 with the type's icon and a dark label; locked ones show
		// Empty and None with a pale label.
		if(PlayerPrefs.HasKey("lvl"+theLvl+achieve.type.ToString())){
			badges[i].SetTrigger( "State"+(i+1));
			badgeAchievements[i].SetTrigger(achieve.type.ToString());
			achievementLabels[i].color = new Color32(83,56,53,255);
		}else{
			badges[i].SetTrigger("Empty");
			badgeAchievements[i].SetTrigger("None");
			achievementLabels[i].color = new Color32(197,174,174,255);
		}
		
		// Reset to 1 so the static badge stays below flying badges, which start at sortingOrder
		// 2*index+2.
		badges[i].GetComponent<SpriteRenderer>().sortingOrder = 1;
	}

	//Scroll to upcoming levels
	//Prepares levels for loading
	public void NextLevel(){
		// No bounds check here; InitializeEntry hides the arrows at the ends of the range.
		PrepareForLevel(lvl+1);
	}

	//Scroll to previous levels
	//Prepares levels for loading
	public void PreviousLevel(){
		PrepareForLevel(lvl-1);
	}

	//Disable all x units
	private void ClearUnits(){
		foreach(SpriteRenderer i in Units){
			i.renderer.enabled = false;
		}
	}
	
	//Oen pressed badge, acces the achievement gallery/shop
	public void BadgePressed(){
		Game.Manager.GotoShowCase();
	}
	
	/// <summary>
	/// Each flag drives its own easing independently, so the panel, flag and buttons can move at
	/// the same time.
	/// </summary>
	void FixedUpdate () {
		if(moving)
			Move();
		if(unfolding){
			Unfold();
		}
		if(buttonBattleMoving){
			ButtonBattleMove();
		}
		if(buttonRetryMoving){
			ButtonRetryMove();
		}
		if(buttonBackMoving){
			ButtonBackMove();
		}
	}
	
	//Select level move to it
	private void Move(){
		// Each step moves a fixed fraction of the remaining distance, e.g. a 0.02 s step gives t =
		// 0.1, so 10% per step, until V3Equal stops it.
		transform.position = Vector3.Lerp(transform.position, gotoCords, Time.fixedDeltaTime*5f);
		
		if(Game.Manager.V3Equal(transform.position, gotoCords)){
			moving = false;
		}
	}
	
	//Move fill of the flag to full
	private void Unfold(){
		// Uses Unity's approximate Vector3 equality to end; the rate 4 moves 8% per 0.02 s step.
		flag.transform.localScale = Vector3.Lerp(flag.transform.localScale, flagGotoCords, Time.fixedDeltaTime*4f);
		
		if(flag.transform.localScale == flagGotoCords){
			unfolding = false;
		}
	}

	//Move the battle button up if in a level
	private void ButtonBattleMove(){
		battle.transform.position = Vector3.Lerp(battle.transform.position, buttonBattleGotoCords, Time.fixedDeltaTime*5f);

		if(battle.transform.position == buttonBattleGotoCords){
			buttonBattleMoving = false;
		}
	}
	
	//Move the retry button up if ruining a level
	private void ButtonRetryMove(){
		retry.transform.position = Vector3.Lerp(retry.transform.position, buttonRetryGotoCords, Time.fixedDeltaTime*5f);
		
		if(retry.transform.position == buttonRetryGotoCords){
			buttonRetryMoving = false;
		}
	}
	
	private void ButtonBackMove(){
		buttonBack.transform.position = Vector3.Lerp(buttonBack.transform.position, buttonBackGotoCords, Time.fixedDeltaTime*5f);
		
		if(buttonBack.transform.position == buttonBackGotoCords){
			buttonBackMoving = false;
		}
	}
	
	//If this flag is clicked, exit level/info
	void OnMouseDown(){
		// Needs the collider enabled by PrepareForLevel; closes only when Game.Manager.pc is set.
		if(Game.Manager.pc)
			Exit();
	}
}
