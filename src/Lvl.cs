/*
 * Shows one level marker on the map. Initialize compares the level with Game.Manager.Level to
 * decide whether it is unlocked, locked as a boss or locked, and drives the Base and Logo
 * animators with triggers named after the state and category. It also lights a badge for each
 * earned achievement. Taps open the level popup only for unlocked levels.
 */
using UnityEngine;

public class Lvl : MonoBehaviour {

	public lvlState state;
	public lvlCategory category;
	public int lvl;
	
	
	Animator myBase;
	Animator myLogo;
	SpriteRenderer sprite;
	
	public GameObject trail;
	public SpriteRenderer copper;
	public SpriteRenderer silver;
	public SpriteRenderer gold;
	
	void Awake(){
		myBase = transform.FindChild("Base").GetComponent<Animator>();
		myLogo = transform.FindChild("Logo").GetComponent<Animator>();
		
		sprite = myLogo.GetComponent<SpriteRenderer>();
	}
	
	public void Initialize(int theLvl){
		lvl = theLvl;
		transform.localScale = Vector3.one;
		category = Game.Manager.Lvls.LevelCategory(lvl);
		if (lvl <= Game.Manager.Level){
			state = lvlState.Active;
			sprite.enabled = true;
			
			ShowBadges();
		} else {
			state = lvlState.Inactive;
			if (category == lvlCategory.BattleBoss){
				state = lvlState.Boss;
			}
			// Locked levels always show the Empty logo, whatever their real category.
			category = lvlCategory.Empty;
		}
		myLogo.SetTrigger(category.ToString());
		myBase.SetTrigger(state.ToString());
		
		// The trail is hidden from the current level onward.
		if (lvl >= Game.Manager.Level){
			trail.SetActive(false);
		}
	}
	
	void ShowBadges(){
		int n = 0;
		int i = 0;
		foreach (MyAchievement achieve in Game.Manager.Lvls.LevelAchievements(lvl)){
			// Badges go by position in the level's achievement list, not by how many are earned;
			// three earned achievements mark the level Done.
			if (PlayerPrefs.HasKey("lvl" + lvl + achieve.type.ToString())){
				switch (n){
			       case 0:
						copper.enabled = true;
			          break;
			       case 1:
						silver.enabled = true;
			          break;
			       case 2:
						gold.enabled = true;
			          break;
			       default:
			          break;
				}
				i++;
			}
			n++;
		}
		if (i == 3){
			state = lvlState.Done;
		}
	}
	
	void Update () {
		if (Game.Manager.canTouch){
			if (Input.touchCount >= 1){
			  	// Touch began, cache the location
				if (Input.GetTouch(0).phase == TouchPhase.Began){
					Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position); 
					if (collider2D == Physics2D.OverlapPoint (new Vector2(pos.x, pos.y))){
						TapAction();
					}
				}
			}
		}
	}
	
	public void OnMouseDown () {
	    if (Game.Manager.pc){
			TapAction();		
		}
    }
	
	void TapAction(){
		if (Game.Manager.canTouch){
			// Inactive and Boss markers ignore taps.
			if (state == lvlState.Active || state == lvlState.Done){
				Game.Manager.Sound.Play(sfx.LvlSelect);
				Game.Manager.PopUp.PrepareForLevel(lvl);
			}
		}
	}
	
}
