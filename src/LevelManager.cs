/*
 * Supplies per-level battle settings, checks and labels for level goals, tracks global progress,
 * and prices store upgrades for the game. The level tables are switch statements over the level
 * number 1–20, and each falls back to a default for any other number. The goal checks and progress
 * texts read live battle counters from Game.Manager, so they only make sense during or after a
 * battle. Global progress is read back from PlayerPrefs keys. The store methods derive the next
 * upgrade's price, target value and lock state from Game.Manager's current, starting and step
 * values.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelManager {

	/// <summary>
	/// Maps names to ID constant names. The keys are the achievement enum names, which
	/// CheckHeroAchievement looks up through item.ToString(), plus "Level1" to "Level20" and
	/// "Overall". The values double as the PlayerPrefs keys CheckHeroAchievement tests.
	/// </summary>
	public Dictionary<string,string> GoogleGame;
	public int likeAward=300;
	public int shareAward=300;
	public int bragAward=50;
	public LevelManager (){
		// Built in the constructor, so each LevelManager instance holds its own copy. Adding an
		// achievement enum member requires a matching key here, or CheckHeroAchievement will fail
		// on the lookup.
		GoogleGame = new Dictionary<string, string>()
		{ {"Blacksmith", "ACHIEVEMENT_ID_BLACKSMITH"},
			{ "Conqueror", "ACHIEVEMENT_ID_CONQUEROR" },
			{ "Tactical", "ACHIEVEMENT_ID_TACTICAL" },
			{ "Rogue", "ACHIEVEMENT_ID_ROGUE" },
			{ "BountyHunter", "ACHIEVEMENT_ID_BOUNTYHUNTER" },
			{ "Legionaire", "ACHIEVEMENT_ID_LEGIONAIRE" },
			{ "Barbarian", "ACHIEVEMENT_ID_BARBARIAN" },
			{ "Knight", "ACHIEVEMENT_ID_KNIGHT" },
			{ "Assassin", "ACHIEVEMENT_ID_ASSASSIN" },
			{ "Executioner", "ACHIEVEMENT_ID_EXECUTIONER" },
			{ "TheHero", "ACHIEVEMENT_ID_THEHERO" },
			{ "Level1", "LEADERBOARD_ID_LEVEL1" },
			{ "Level2", "LEADERBOARD_ID_LEVEL2" },
			{ "Level3", "LEADERBOARD_ID_LEVEL3" },
			{ "Level4", "LEADERBOARD_ID_LEVEL4" },
			{ "Level5", "LEADERBOARD_ID_LEVEL5" },
			{ "Level6", "LEADERBOARD_ID_LEVEL6" },
			{ "Level7", "LEADERBOARD_ID_LEVEL7" },
			{ "Level8", "LEADERBOARD_ID_LEVEL8" },
			{ "Level9", "LEADERBOARD_ID_LEVEL9" },
			{ "Level10", "LEADERBOARD_ID_LEVEL10" },
			{ "Level11", "LEADERBOARD_ID_LEVEL11" },
			{ "Level12", "LEADERBOARD_ID_LEVEL12" },
			{ "Level13", "LEADERBOARD_ID_LEVEL13" },
			{ "Level14", "LEADERBOARD_ID_LEVEL14" },
			{ "Level15", "LEADERBOARD_ID_LEVEL15" },
			{ "Level16", "LEADERBOARD_ID_LEVEL16" },
			{ "Level17", "LEADERBOARD_ID_LEVEL17" },
			{ "Level18", "LEADERBOARD_ID_LEVEL18" },
			{ "Level19", "LEADERBOARD_ID_LEVEL19" },
			{ "Level20", "LEADERBOARD_ID_LEVEL20" },
			{ "Overall", "LEADERBOARD_ID_OVERALL" }
		};
	}
	
	/// <summary>
	/// Return the lvl specific battle type 
	/// </summary>
	/// <param name="theLvl"></param>
	/// <returns></returns>
	public lvlCategory LevelCategory(int theLvl){
		// The default covers any level outside 1–20, so those levels play as BattleAttackDefence.
		// Cases 1–3 assign the same value explicitly.
		lvlCategory x=lvlCategory.BattleAttackDefence;
		switch (theLvl) {
		case 1:
			x=lvlCategory.BattleAttackDefence;
			break;
		case 2:
			x=lvlCategory.BattleAttackDefence;
			break;
		case 3:
			x=lvlCategory.BattleAttackDefence;
			break;
		case 4:
			x=lvlCategory.BattleBoss;
			break;
		case 5:
			x=lvlCategory.BattleDefence;
			break;
		case 6:
			x=lvlCategory.BattleAttack;
			break;
		case 7:
			x=lvlCategory.BattleArchers;
			break;
		case 8:
			x=lvlCategory.BattleAttack;
			break;
		case 9:
			x=lvlCategory.BattleBoss;
			break;
		case 10:
			x=lvlCategory.BattleAttackDefence;
			break;
		case 11:
			x=lvlCategory.BattleDefence;
			break;
		case 12:
			x=lvlCategory.BattleAttack;
			break;
		case 13:
			x=lvlCategory.BattleDefence;
			break;
		case 14:
			x=lvlCategory.BattleBoss;
			break;
		case 15:
			x=lvlCategory.BattleAttackDefence;
			break;
		case 16:
			x=lvlCategory.BattleDefence;
			break;
		case 17:
			x=lvlCategory.BattleBoss;
			break;
		case 18:
			x=lvlCategory.BattleAttackDefence;
			break;
		case 19:
			x=lvlCategory.BattleBoss;
			break;
		case 20:
			x=lvlCategory.BattleBoss;
			break;
		}
		return x;
	}
	/// <summary>
	/// Return the lvl specific battle width 
	/// </summary>
	/// <param name="theLvl"></param>
	/// <returns></returns>
	public int LevelWidth(int theLvl){
		// Width rises in bands: 5 for levels 1–4, 6 for 5–9, 7 for 10–14 and 8 for 15–20. Any
		// other level gets the default of 6.
		int x=6;
		switch (theLvl) {
		case 1:
			x=5;
			break;
		case 2:
			x=5;
			break;	
		case 3:
			x=5;
			break;
		case 4:
			x=5;
			break;
		case 5:
			x=6;
			break;
		case 6:
			x=6;
			break;
		case 7:
			x=6;
			break;
		case 8:
			x=6;
			break;
		case 9:
			x=6;
			break;
		case 10:
			x=7;
			break;
		case 11:
			x=7;
			break;
		case 12:
			x=7;
			break;
		case 13:
			x=7;
			break;
		case 14:
			x=7;
			break;
		case 15:
			x=8;
			break;
		case 16:
			x=8;
			break;
		case 17:
			x=8;
			break;
		case 18:
			x=8;
			break;
		case 19:
			x=8;
			break;
		case 20:
			x=8;
			break;
		}
		return x;
	}
	/// <summary>
	/// Return the lvl specific enemy height 
	/// </summary>
	/// <param name="theLvl"></param>
	/// <returns></returns>
	public int LevelEnemyHeight(int theLvl){
		// Unlike the width, the enemy height is not monotonic across levels; it cycles between 1
		// and 4. Levels outside 1–20 get 3.
		int x=3;
		switch (theLvl) {
		case 1:
			x=1;
			break;
		case 2:
			x=2;
			break;	
		case 3:
			x=1;
			break;
		case 4:
			x=4;
			break;
		case 5:
			x=4;
			break;
		case 6:
			x=2;
			break;
		case 7:
			x=1;
			break;
		case 8:
			x=3;
			break;
		case 9:
			x=4;
			break;
		case 10:
			x=2;
			break;
		case 11:
			x=1;
			break;
		case 12:
			x=3;
			break;
		case 13:
			x=3;
			break;
		case 14:
			x=4;
			break;
		case 15:
			x=3;
			break;
		case 16:
			x=4;
			break;
		case 17:
			x=1;
			break;
		case 18:
			x=2;
			break;
		case 19:
			x=3;
			break;
		case 20:
			x=4;
			break;
		}
		return x;
	}
	/// <summary>
	/// Return the lvl specific enemy life 
	/// </summary>
	/// <param name="theLvl"></param>
	/// <returns></returns>
	public int LevelEnemyLife(int theLvl){
		// Enemy life climbs from 30 at level 1 to 100 at level 20. The default of 100 means an
		// unknown level gets the same life as level 20.
		int x=100;
		switch (theLvl) {
		case 1:
			x=30;
			break;
		case 2:
			x=30;
			break;	
		case 3:
			x=30;
			break;
		case 4:
			x=40;
			break;
		case 5:
			x=40;
			break;
		case 6:
			x=40;
			break;
		case 7:
			x=40;
			break;
		case 8:
			x=50;
			break;
		case 9:
			x=60;
			break;
		case 10:
			x=60;
			break;
		case 11:
			x=60;
			break;
		case 12:
			x=60;
			break;
		case 13:
			x=60;
			break;
		case 14:
			x=70;
			break;
		case 15:
			x=70;
			break;
		case 16:
			x=70;
			break;
		case 17:
			x=70;
			break;
		case 18:
			x=80;
			break;
		case 19:
			x=80;
			break;
		case 20:
			x=100;
			break;
		}
		return x;
	}
	/// <summary>
	/// Return the lvl specific enemy wait 
	/// </summary>
	/// <param name="theLvl"></param>
	/// <returns></returns>
	public int LevelEnemyWait(int theLvl){
		// Enemy wait values range from 1 to 4 with no steady trend. Levels outside 1–20 get 3.
		int x=3;
		switch (theLvl) {
		case 1:
			x=2;
			break;
		case 2:
			x=2;
			break;	
		case 3:
			x=1;
			break;
		case 4:
			x=3;
			break;
		case 5:
			x=4;
			break;
		case 6:
			x=2;
			break;
		case 7:
			x=1;
			break;
		case 8:
			x=2;
			break;
		case 9:
			x=2;
			break;
		case 10:
			x=3;
			break;
		case 11:
			x=2;
			break;
		case 12:
			x=2;
			break;
		case 13:
			x=3;
			break;
		case 14:
			x=3;
			break;
		case 15:
			x=4;
			break;
		case 16:
			x=3;
			break;
		case 17:
			x=1;
			break;
		case 18:
			x=2;
			break;
		case 19:
			x=3;
			break;
		case 20:
			x=3;
			break;
		}
		return x;
	}
	/// <summary>
	/// Return the lvl specific my height 
	/// </summary>
	/// <param name="theLvl"></param>
	/// <returns></returns>
	public int LevelMyHeight(int theLvl){
		// The player's height grows in bands: 3 for levels 1–3, 4 for 4–8, 5 for 9–13, 6 for 14–16
		// and 7 for 17–20. These bands do not line up with the width bands. The default of 3
		// matches level 1.
		int x=3;
		switch (theLvl) {
		case 1:
			x=3;
			break;
		case 2:
			x=3;
			break;	
		case 3:
			x=3;
			break;
		case 4:
			x=4;
			break;
		case 5:
			x=4;
			break;
		case 6:
			x=4;
			break;
		case 7:
			x=4;
			break;
		case 8:
			x=4;
			break;
		case 9:
			x=5;
			break;
		case 10:
			x=5;
			break;
		case 11:
			x=5;
			break;
		case 12:
			x=5;
			break;
		case 13:
			x=5;
			break;
		case 14:
			x=6;
			break;
		case 15:
			x=6;
			break;
		case 16:
			x=6;
			break;
		case 17:
			x=7;
			break;
		case 18:
			x=7;
			break;
		case 19:
			x=7;
			break;
		case 20:
			x=7;
			break;
		}
		return x;
	}
	/// <summary>
	/// get the lvl specific Life
	/// </summary>
	/// <param name="theLvl"></param>
	public void LevelMyLife(int theLvl){
		// Writes directly into Game.Manager.Life instead of returning a value. For levels outside
		// 1–20 nothing is written, so Life keeps whatever it held. StorePopUpCost,
		// StorePopUpPurchaseResult and LifeLock all read Life, so calling this changes what the
		// store shows for the Life upgrade.
		switch (theLvl) {
		case 1:
			Game.Manager.Life=20;
			break;
		case 2:
			Game.Manager.Life=20;
			break;	
		case 3:
			Game.Manager.Life=20;
			break;
		case 4:
			Game.Manager.Life=20;
			break;
		case 5:
			Game.Manager.Life=20;
			break;
		case 6:
			Game.Manager.Life=20;
			break;
		case 7:
			Game.Manager.Life=20;
			break;
		case 8:
			Game.Manager.Life=20;
			break;
		case 9:
			Game.Manager.Life=25;
			break;
		case 10:
			Game.Manager.Life=25;
			break;
		case 11:
			Game.Manager.Life=25;
			break;
		case 12:
			Game.Manager.Life=25;
			break;
		case 13:
			Game.Manager.Life=25;
			break;
		case 14:
			Game.Manager.Life=30;
			break;
		case 15:
			Game.Manager.Life=30;
			break;
		case 16:
			Game.Manager.Life=30;
			break;
		case 17:
			Game.Manager.Life=35;
			break;
		case 18:
			Game.Manager.Life=35;
			break;
		case 19:
			Game.Manager.Life=40;
			break;
		case 20:
			Game.Manager.Life=40;
			break;
		}
	}
	/// <summary>
	/// get the lvl specific HeroChance
	/// </summary>
	/// <param name="theLvl"></param>
	public void LevelHeroChance(int theLvl){
		// Like LevelMyLife, this sets Game.Manager.HeroChance as a side effect: 0 through level 8,
		// then 5, 10, 15 and 20 in rising bands. Outside 1–20 the current value is left unchanged.
		// HeroLock and the store cost are derived from this same field.
		switch (theLvl) {
		case 1:
			Game.Manager.HeroChance=0;
			break;
		case 2:
			Game.Manager.HeroChance=0;
			break;	
		case 3:
			Game.Manager.HeroChance=0;
			break;
		case 4:
			Game.Manager.HeroChance=0;
			break;
		case 5:
			Game.Manager.HeroChance=0;
			break;
		case 6:
			Game.Manager.HeroChance=0;
			break;
		case 7:
			Game.Manager.HeroChance=0;
			break;
		case 8:
			Game.Manager.HeroChance=0;
			break;
		case 9:
			Game.Manager.HeroChance=5;
			break;
		case 10:
			Game.Manager.HeroChance=5;
			break;
		case 11:
			Game.Manager.HeroChance=5;
			break;
		case 12:
			Game.Manager.HeroChance=5;
			break;
		case 13:
			Game.Manager.HeroChance=5;
			break;
		case 14:
			Game.Manager.HeroChance=10;
			break;
		case 15:
			Game.Manager.HeroChance=10;
			break;
		case 16:
			Game.Manager.HeroChance=10;
			break;
		case 17:
			Game.Manager.HeroChance=15;
			break;
		case 18:
			Game.Manager.HeroChance=15;
			break;
		case 19:
			Game.Manager.HeroChance=20;
			break;
		case 20:
			Game.Manager.HeroChance=20;
			break;
		}
	}
	/// <summary>
	/// get the lvl specific Player Army
	/// </summary>
	/// <param name="lvl"></param>
	public List<unit> PlayerArmy(int lvl){
		// Uses nested thresholds, so each unlock implies the earlier ones. For example, level 10
		// passes >4 and >9 but not >14, giving sword, barbarian, spear, archer and mage. Any level
		// up to 4, including zero or negative, gives only the first three.
		List<unit> army=new List<unit>();
		army.Add (unit.sword);
		army.Add (unit.barbarian);
		army.Add (unit.spear);
		if (lvl>4) {
			army.Add (unit.archer);
			if (lvl>9){
				army.Add (unit.mage);
				if (lvl>14){
					army.Add (unit.medic);
				}
			}
		}
		return army;
	}
	/// <summary>
	/// get the lvl specific Enemy Army
	/// </summary>
	/// <param name="theLvl"></param>
	public List<unit> LevelEnemyArmy(int theLvl){
		// Returns a fresh list each call, and the list is empty for levels outside 1–20. Cases 1–3
		// and 4–6 fall through to shared rosters. The order of units differs between levels, for
		// example spear before barbarian at 1–3.
		List<unit> army=new List<unit>();
		switch (theLvl) {
		case 1:
		case 2:
		case 3:
			army.Add(unit.sword);
			army.Add(unit.spear);
			army.Add(unit.barbarian);
			break;
		case 4:
		case 5:
		case 6:
			army.Add(unit.sword);
			army.Add(unit.barbarian);
			army.Add(unit.spear);
			army.Add(unit.archer);
			break;
		case 7:
			army.Add(unit.archer);
			break;
		case 8:
			army.Add(unit.sword);
			army.Add(unit.barbarian);
			army.Add(unit.spear);
			army.Add(unit.archer);
			army.Add(unit.mage);
			break;
		case 9:
			army.Add(unit.sword);
			army.Add(unit.barbarian);
			army.Add(unit.spear);
			army.Add(unit.mage);
			break;
		case 10:
			army.Add(unit.sword);
			army.Add(unit.barbarian);
			army.Add(unit.spear);
			break;
		case 11:
			army.Add(unit.spear);
			break;
		case 12:
			army.Add(unit.sword);
			army.Add(unit.mage);
			break;
		case 13:
			army.Add(unit.sword);
			army.Add(unit.medic);
			break;
		case 14:
			army.Add(unit.sword);
			army.Add(unit.barbarian);
			army.Add(unit.spear);
			army.Add(unit.medic);
			break;
		case 15:
			army.Add(unit.archer);
			army.Add(unit.sword);
			army.Add(unit.spear);
			army.Add(unit.medic);
			break;
		case 16:
			army.Add(unit.barbarian);
			break;
		case 17:
			army.Add(unit.archer);
			army.Add(unit.mage);
			army.Add(unit.medic);
			break;
		case 18:
			army.Add(unit.sword);
			army.Add(unit.mage);
			army.Add(unit.spear);
			break;
		case 19:
			army.Add(unit.barbarian);
			army.Add(unit.spear);
			army.Add(unit.archer);
			break;
		case 20:
			army.Add(unit.sword);
			army.Add(unit.barbarian);
			army.Add(unit.spear);
			army.Add(unit.archer);
			army.Add(unit.mage);
			army.Add(unit.medic);
			break;
		}
		return army;
	}

	/// <summary>
	/// Check Achievements
	/// </summary>
	/// <returns></returns>
	public bool Executionare(int goalTurn){
		// Turns are compared with <=, so winning in fewer turns than the goal also passes. A loss
		// never passes, whatever the turn count.
		if (Game.Manager.turn<=goalTurn && Game.Manager.won) {
			return true;
		}
		return false;
	}
	public bool Knight(int goalLife){
		// Life lost is baseLife minus life. A goal of 0 therefore demands no damage at all. There
		// is no won check, so this can return true before the battle ends or after a loss.
		if (Game.Manager.baseLife-Game.Manager.life<=goalLife) {
			return true;		
		}
		return false;
	}
	public bool Assassin(int goalComboStreak){
		// Uses the best streak reached in the battle, not the current one.
		if (Game.Manager.maxComboStreak>=goalComboStreak) {
			return true;		
		}
		return false;
	}
	public bool BountyHunter(int goalKills,unit type){
		// The ContainsKey check comes first so that indexing KilledUnits for a unit type with no
		// kills yet cannot throw KeyNotFoundException.
		if (Game.Manager.KilledUnits.ContainsKey(type) && Game.Manager.KilledUnits[type]>=goalKills) {
			return true;		
		}
		return false;
	}
	public bool Barbarian(int goalCombo5){
		// Combos of size 5, size 6 and larger are counted together. For example, combo5Counter 1,
		// combo6Counter 0 and comboHugeCounter 2 sum to 3, which meets a goal of 3.
		if (Game.Manager.combo5Counter+Game.Manager.combo6Counter+Game.Manager.comboHugeCounter>=goalCombo5) {
			return true;		
		}
		return false;
	}
	public bool Rogue(unit avoidUnit){
		// Passes only when the battle was won and the given unit type never attacked the player.
		if (!Game.Manager.AttackedByUnit.Contains(avoidUnit) && Game.Manager.won) {
			return true;		
		}
		return false;
	}
	public bool Legionare(int goalUses){
		// Counts every champion used in the battle.
		if (Game.Manager.heroesUsed>=goalUses) {
			return true;		
		}
		return false;
	}
	public bool Tactical(int goalUses){
		// Counts combos in which two champions were used together.
		if(Game.Manager.doubleHeroesUsed>=goalUses){
			return true;
		}
		return false;
	}
	/// <summary>
	/// get lvl specific achievements
	/// </summary>
	/// <param name="theLvl"></param>
	/// <returns></returns>
	public List<MyAchievement> LevelAchievements(int theLvl){
		// Gives three goals to each level 1–20 and returns an empty list for any other level.
		// MyAchievement is built with a goal, a target unit, or both. The types given to each
		// level must stay in step with the level lists in CheckGlobalAchievement, because those
		// lists decide when a type counts as completed everywhere.
		List<MyAchievement> item=new List<MyAchievement> ();
		switch (theLvl) {
		case 1:
			item.Add( new MyAchievement(achievement.Knight,0));
			item.Add( new MyAchievement(achievement.Assassin,7));
			item.Add( new MyAchievement(achievement.Executioner,1));
			break;
		case 2:
			item.Add( new MyAchievement(achievement.Barbarian,1));
			item.Add( new MyAchievement(achievement.Rogue,unit.barbarian));
			item.Add( new MyAchievement(achievement.Legionaire,5));
			break;
		case 3:
			item.Add( new MyAchievement(achievement.BountyHunter,5,unit.barbarian));
			item.Add( new MyAchievement(achievement.Tactical,1));
			item.Add( new MyAchievement(achievement.Knight,0));
			break;
		case 4:
			item.Add( new MyAchievement(achievement.Legionaire,3));
			item.Add( new MyAchievement(achievement.Rogue,unit.archer));
			item.Add( new MyAchievement(achievement.Executioner,2));
			break;
		case 5:
			item.Add( new MyAchievement(achievement.Knight,10));
			item.Add( new MyAchievement(achievement.Assassin,5));
			item.Add( new MyAchievement(achievement.Barbarian,3));	
			break;
		case 6:
			item.Add( new MyAchievement(achievement.Rogue,unit.archer));	
			item.Add( new MyAchievement(achievement.Tactical,1));
			item.Add( new MyAchievement(achievement.Legionaire,5));
			break;
		case 7:
			item.Add( new MyAchievement(achievement.Executioner,7));	
			item.Add( new MyAchievement(achievement.Barbarian,2));
			item.Add( new MyAchievement(achievement.Knight,5));
			break;
		case 8:
			item.Add( new MyAchievement(achievement.Assassin,5));	
			item.Add( new MyAchievement(achievement.BountyHunter,unit.mage,10));	
			item.Add( new MyAchievement(achievement.Tactical,2));	
			break;
		case 9:
			item.Add( new MyAchievement(achievement.Barbarian,2));
			item.Add( new MyAchievement(achievement.Knight,5));
			item.Add( new MyAchievement(achievement.Executioner,4));
			break;
		case 10:
			item.Add( new MyAchievement(achievement.Rogue,unit.spear));
			item.Add( new MyAchievement(achievement.Legionaire,10));
			item.Add( new MyAchievement(achievement.Assassin,6));
			break;
		case 11:
			item.Add( new MyAchievement(achievement.Executioner,10));
			item.Add( new MyAchievement(achievement.Barbarian,3));
			item.Add( new MyAchievement(achievement.Knight,8));
			break;
		case 12:
			item.Add( new MyAchievement(achievement.Assassin,5));
			item.Add( new MyAchievement(achievement.BountyHunter,unit.mage,20));
			item.Add( new MyAchievement(achievement.Tactical,4));
			break;
		case 13:
			item.Add( new MyAchievement(achievement.Legionaire,10));
			item.Add( new MyAchievement(achievement.Executioner,9));
			item.Add( new MyAchievement(achievement.Knight,7));
			break;
		case 14:
			item.Add( new MyAchievement(achievement.Tactical,1));
			item.Add( new MyAchievement(achievement.Assassin,6));
			item.Add( new MyAchievement(achievement.Barbarian,4));
			break;
		case 15:
			item.Add( new MyAchievement(achievement.Knight,6));
			item.Add( new MyAchievement(achievement.BountyHunter,unit.medic,15));
			item.Add( new MyAchievement(achievement.Rogue,unit.sword));
			break;
		case 16:
			item.Add( new MyAchievement(achievement.Executioner,10));
			item.Add( new MyAchievement(achievement.Legionaire,10));
			item.Add( new MyAchievement(achievement.Assassin,3));
			break;
		case 17:
			item.Add( new MyAchievement(achievement.Barbarian,5));
			item.Add( new MyAchievement(achievement.Tactical,5));
			item.Add( new MyAchievement(achievement.Knight,0));
			break;
		case 18:
			item.Add( new MyAchievement(achievement.BountyHunter,unit.sword,15));
			item.Add( new MyAchievement(achievement.Executioner,14));
			item.Add( new MyAchievement(achievement.Legionaire,15));
			break;
		case 19:
			item.Add( new MyAchievement(achievement.Tactical,5));
			item.Add( new MyAchievement(achievement.Assassin,3));
			item.Add( new MyAchievement(achievement.Rogue,unit.spear));
			break;
		case 20:
			item.Add( new MyAchievement(achievement.Barbarian,4));
			item.Add( new MyAchievement(achievement.Knight,20));
			item.Add( new MyAchievement(achievement.Executioner,35));
			break;
		}
		return item;
	}
	/// <summary>
	/// Get the Achievements text.
	/// </summary>
	/// <returns>The achievements text.</returns>
	/// <param name="type">Type.</param>
	/// <param name="goal">Goal.</param>
	/// <param name="target">Target.</param>
	public string AchievementLabel(achievement type,int goal,unit target){
		// Builds the goal text shown before or during a level. Types without a case, and target
		// when the type does not use it, produce an empty string or are ignored.
		string result=string.Empty;
		switch (type) {
		case achievement.Assassin:
			result="~ Make "+goal+" combo in a row";
			break;
		case achievement.Barbarian:
			result="~ Perform "+goal+"x 5+ sized combo";
			break;
		case achievement.BountyHunter:
			result="~ Kill "+goal+" "+target.ToString()+" units";
			break;
		case achievement.Executioner:
			// Picks the singular "turn" only for a goal of exactly 1.
			if (goal==1) {
				result="~ Win in "+goal+" turn";
			} else {
				result="~ Win in "+goal+" turns";
			}
			break;
		case achievement.Knight:
			// A goal of 0 gets its own wording to match the Knight check, which then requires zero
			// life lost.
			if (goal==0) {
				result="~ Don't lose any life";
			}else{
				result="~ Don't lose more than "+goal+" life";		
			}
			break;
		case achievement.Legionaire:
			result="~ Use "+goal+" Champions";
			break;
		case achievement.Rogue:
			result="~ Avoid being hit by any "+target.ToString()+" unit";
			break;
		case achievement.Tactical:
			result="~ Use 2 Champions in a combo "+goal+" times";
			break;
		}
		return result;
	}
	/// <summary>
	/// Get the Achievements result text.
	/// </summary>
	/// <returns>The achievements text.</returns>
	/// <param name="type">Type.</param>
	/// <param name="goal">Goal.</param>
	/// <param name="target">Target.</param>
	public string AchievementResultLabel(achievement type,int goal,unit target){
		// Pairs with AchievementResult, which supplies the number or state that goes beside this
		// text.
		string result=string.Empty;
		switch (type) {
		case achievement.Assassin:
			result=" Combo in a row";
			break;
		case achievement.Barbarian:
			result=" 5+ sized combos";
			break;
		case achievement.BountyHunter:
			result=target.ToString()+" units killed";
			break;
		case achievement.Executioner:
			result=" Last turn (Goal: "+goal+")";
			break;
		case achievement.Knight:
			// Shows goal+1 because the Knight check passes when life lost <= goal, which is the
			// same as "less than goal+1". For example, goal 5 displays "Less than: 6".
			result=" Life lost (Less than: "+(goal+1)+")";
			break;
		case achievement.Legionaire:
			result=" Champions used";
			break;
		case achievement.Rogue:
			result=" Avoid being hit "+"\n"+"by any "+target.ToString()+" unit";
			break;
		case achievement.Tactical:
			result=" 2 Champions used "+"\n"+"in a combo";
			break;
		}
		return result;
	}
	/// <summary>
	/// Get the Achievements Result input.
	/// </summary>
	/// <returns>The achievements Result.</returns>
	/// <param name="type">Type.</param>
	/// <param name="goal">Goal.</param>
	/// <param name="target">Target.</param>
	public string AchievementResult(achievement type,int goal,unit target){
		// Formats live progress from Game.Manager, mostly as "current/goal". It mirrors the
		// conditions of the matching check methods above.
		string result=string.Empty;
		switch (type) {
		case achievement.Assassin:
			result=Game.Manager.maxComboStreak+"/"+goal;
			break;
		case achievement.Barbarian:
			result=Game.Manager.combo5Counter+Game.Manager.combo6Counter+Game.Manager.comboHugeCounter+"/"+goal;
			break;
		case achievement.BountyHunter:
			// When no unit of the target type has been killed, the result stays an empty string
			// rather than "0/goal".
			if (Game.Manager.KilledUnits.ContainsKey(target)) {
				result =Game.Manager.KilledUnits[target]+"/"+goal;
			}
			break;
		case achievement.Executioner:
			// Only the current turn is shown, because the goal is already part of the label from
			// AchievementResultLabel.
			result =Game.Manager.turn.ToString();
			break;
		case achievement.Knight:
			result=(Game.Manager.baseLife-Game.Manager.life).ToString();
			break;
		case achievement.Legionaire:
			result=Game.Manager.heroesUsed+"/"+goal;
			break;
		case achievement.Rogue:
			// Reports one of three states. "Failed" means the target has attacked. "Viable" means
			// it has not attacked yet and the game is still running. "Accomplished" means it has
			// not attacked and the game is over. The won flag is not checked here, unlike in the
			// Rogue check.
			if (!Game.Manager.AttackedByUnit.Contains(target)) {
				result="Accomplished";
				if (!Game.Manager.gameIsOver) {
					result="Viable";
				}
			}else{
				result="Failed";
				
			}
			break;
		case achievement.Tactical:
			result=Game.Manager.doubleHeroesUsed+"/"+goal;
			break;
		}
		return result;
	}
	/// <summary>
	/// Get the Achievement reward relative witm index.
	/// </summary>
	/// <returns>The achievement reward.</returns>
	/// <param name="index">Index.</param>
	public int AchievementReward(int index){
		// Doubles with each index: index 0 gives 2^1*25 = 50, index 1 gives 100, and index 2 gives
		// 200. Mathf.Pow returns a float, which is cast back to int.
		return (int)Mathf.Pow(2,index+1)*25;
	}
	/// <summary>
	/// Check if achievements for this type is unlocked in world
	/// </summary>
	/// <returns><c>true</c>, if the achievement was unlocked on all its levels, <c>false</c> otherwise.</returns>
	/// <param name="type">Achievement type.</param>
	public bool CheckGlobalAchievement(achievement type){
		// Each array lists exactly the levels where LevelAchievements assigns that type. For
		// example, lvls1 matches every level that carries an Assassin goal. Editing one without
		// the other breaks the global check.
		int[] lvls1={1,5,8,10,12,14,16,19};
		int[] lvls2={2,5,7,9,11,14,17,20};
		int[] lvls3={3,8,12,15,18};
		int[] lvls4={1,4,7,9,11,13,16,18,20};
		int[] lvls5={1,3,5,7,9,11,13,15,17,20};
		int[] lvls6={2,4,6,10,13,16,18};
		int[] lvls7={2,4,6,10,15,19};
		int[] lvls8={3,6,8,12,14,17,19};
		// Any achievement type without a case here, such as names that appear only in GoogleGame,
		// returns false.
		bool result=false;
		switch (type) {
		case achievement.Assassin:
			result=CheckIt(type,lvls1);
			break;
		case achievement.Barbarian:
			result=CheckIt(type,lvls2);
			break;
		case achievement.BountyHunter:
			result=CheckIt(type,lvls3);
			break;
		case achievement.Executioner:
			result=CheckIt(type,lvls4);
			break;
		case achievement.Knight:
			result=CheckIt(type,lvls5);
			break;
		case achievement.Legionaire:
			result=CheckIt(type,lvls6);
			break;
		case achievement.Rogue:
			result=CheckIt(type,lvls7);
			break;
		case achievement.Tactical:
			result=CheckIt(type,lvls8);
			break;
		}
		return result;
	}
	private bool CheckIt(achievement name,int[] lvls){
		// Requires a PlayerPrefs key "lvl"+level+name, such as "lvl5Barbarian", for every listed
		// level. The loop keeps going after the first missing key, but the result stays false.
		bool result =true;
		foreach(int lvl in lvls){
			if (!PlayerPrefs.HasKey("lvl"+lvl+name.ToString())) {
				result =false;
			}
		}
		return result;
	}
	/// <summary>
	/// Check if a hero achievements is unlocked.
	/// </summary>
	/// <returns><c>true</c>, if achievement was unlocked, <c>false</c> otherwise.</returns>
	public bool CheckHeroAchievement(){
		// Looks up every enum value's name in GoogleGame and tests the mapped string as a
		// PlayerPrefs key. The Dictionary indexer throws KeyNotFoundException for a name that is
		// not a key. The method returns true only when all the mapped keys exist.
		bool result =true;
		foreach (achievement item in System.Enum.GetValues(typeof(achievement))) {
			if (!PlayerPrefs.HasKey(GoogleGame[item.ToString()])) {
				result=false;
			}
		}
		return result;
	}
	/// <summary>
	/// Store items info
	/// </summary>
	/// <returns>The storeItem PopUp Label.</returns>
	/// <param name="item">Store Item.</param>
	public string StorePopUpLabel(storeItem item){
		// Coins has a title here but no cost, lock or purchase result in the methods below.
		string result=string.Empty;
		switch (item) {
		case storeItem.Line:
			result="Army Strength";
			break;
		case storeItem.HeroChance:
			result="Champion Rate";
			break;
		case storeItem.Life:
			result="Life";
			break;
		case storeItem.CoinRate:
			result="Coin Rate";
			break;
		case storeItem.Coins:
			result="Gold";
			break;
		case storeItem.CrystalMax:
			result="Crystal Max";
			break;
		}
		return result;
	}
	/// <summary>
	/// Store items Description
	/// </summary>
	/// <returns>The storeItem PopUp Description.</returns>
	/// <param name="item">Store Item</param>
	public string StorePopUpDescription(storeItem item){
		// Line breaks are embedded in the strings so the text wraps at fixed points in the popup.
		string result=string.Empty;
		switch (item) {
		case storeItem.Line:
			result="This Upgrade\nwill increase the number\nof rows in your army.";
			break;
		case storeItem.HeroChance:
			result="This Upgrade\nwill increase the chance\nof a champion appear along with the\nnew units spawned after a combo.";
			break;
		case storeItem.Life:
			result="This Upgrade\nwill increase the amount of Hp\n that you have at the\nbeginning of each battle.";
			break;
		case storeItem.CoinRate:
			result="This Upgrade\nwill increase the number\nof coins you get for \nevery kill and every combo.";
			break;
		case storeItem.CrystalMax:
			result="This Upgrade\nwill increase the maximum\namount of crystals\nthat you can hold";
			break;
		case storeItem.Coins:
			result="Buyyyy!";
			break;
		}
		return result;
	}
	/// <summary>
	/// Store Item cost
	/// </summary>
	/// <param name="item">Item.</param>
	/// <returns>Cost inGame</returns>
	public int StorePopUpCost(storeItem item){
		// The number passed to fibonachi is the 1-based count of the next purchase. With a start
		// of 20, a step of 5 and a current value of 30, the count is (30+5-20)/5 = 3, so the third
		// price is charged. Integer division drops any remainder, and a step of 0 would divide by
		// zero. Coins has no case and costs 0.
		int result=0;
		switch (item) {
		case storeItem.Line:
			result=fibonachi(item,(Game.Manager.ArmyHeight+Game.Manager.lineStep-Game.Manager.startingArmyHeight)/Game.Manager.lineStep);
			break;
		case storeItem.HeroChance:
			result=fibonachi(item,(Game.Manager.HeroChance+Game.Manager.heroChanceStep-Game.Manager.startingHeroChance)/Game.Manager.heroChanceStep);
			break;
		case storeItem.Life:
			result=fibonachi(item,(Game.Manager.Life+Game.Manager.lifeStep-Game.Manager.startingLife)/Game.Manager.lifeStep);
			break;
		case storeItem.CoinRate:
			result=fibonachi(item,(Game.Manager.CoinRate+Game.Manager.coinRateStep-Game.Manager.startingCoinRate)/Game.Manager.coinRateStep);
			break;
		case storeItem.CrystalMax:
			result=fibonachi(item,(Game.Manager.CrystalsMax+Game.Manager.crystalMaxStep-Game.Manager.startingCrystalsMax)/Game.Manager.crystalMaxStep);
			break;
		}
		return result;
	}
	/// <summary>
	/// Return item cost given the level
	/// </summary>
	/// <returns>The cost.</returns>
	/// <param name="item">Item.</param>
	/// <param name="level">Level.</param>
	private int fibonachi(storeItem item,int level){
		// Prices follow a Fibonacci-style sequence seeded with two base prices per item. Coins
		// gets 0 for both seeds.
		int lvlOne=0;
		int lvlTwo=0;
		switch (item) {
		case storeItem.HeroChance:
		case storeItem.Life:
		case storeItem.CrystalMax:
			lvlOne=200;
			lvlTwo=350;
			break;
		case storeItem.CoinRate:
			lvlOne=400;
			lvlTwo=700;
			break;
		case storeItem.Line:
			lvlOne=500;
			lvlTwo=900;
			break;
		}
		if (level==1) {
			return lvlOne;
		}
		if (level==2) {
			return lvlTwo;
		}
		// Any level of 0 or less skips the loop and returns the first base price.
		int result=lvlOne;
		// Each pass sums the last two prices. For HeroChance, level 3 gives 200+350 = 550, and
		// level 4 gives 350+550 = 900.
		for (int i = 2; i < level; i++) {
			result = lvlOne+ lvlTwo;
			lvlOne= lvlTwo;
			lvlTwo = result;	
		}
		return result;
	}
	/// <summary>
	/// Store Item info what you want for how much
	/// </summary>
	/// <returns>The store PopUp PurchaseInfo.</returns>
	/// <param name="item">Item.</param>
	public string StorePopUpPurchaseInfo(storeItem item){
		// Only the prefix sentence is built here. StorePopUpPurchaseResult supplies the value that
		// completes it.
		string result=string.Empty;
		switch (item) {
		case storeItem.Line:
			result="To upgrade your Army to lvl";
			break;
		case storeItem.HeroChance:
			result="To increase the Chance of champion to";
			break;
		case storeItem.Life:
			result="To increase your HP to";
			break;
		case storeItem.CoinRate:
			result="To increase the number of Coins"+"\n"+"per kill or combo to";
			break;
		case storeItem.CrystalMax:
			result="To increase the maximum Crystals to";
			break;
		}
		return result;
	}

	public string StorePopUpPurchaseResult(storeItem item){
		// Shows the value after exactly one more step, adding units such as " %", "Hp" or a
		// leading "x " for each item.
		string result=string.Empty;
		switch (item) {
		case storeItem.Line:
			result=(Game.Manager.ArmyHeight+Game.Manager.lineStep).ToString();
			break;
		case storeItem.HeroChance:
			result=(Game.Manager.HeroChance+Game.Manager.heroChanceStep).ToString()+" %";
			break;
		case storeItem.Life:
			result=(Game.Manager.Life+Game.Manager.lifeStep).ToString()+"Hp";
			break;
		case storeItem.CoinRate:
			result ="x "+(Game.Manager.CoinRate+Game.Manager.coinRateStep).ToString();
			break;
		case storeItem.CrystalMax:
			result=(Game.Manager.CrystalsMax+Game.Manager.crystalMaxStep).ToString();
			break;
		}
		return result;
	}
	/// <summary>
	/// There is no CrystalMax counterpart; IsMax handles CrystalMax with a fixed cap instead.
	/// </summary>
	public int HeroLock(){
		return CheckLock(Game.Manager.HeroChance,Game.Manager.startingHeroChance,Game.Manager.heroChanceStep);
	}
	public int LifeLock(){
		return CheckLock(Game.Manager.Life,Game.Manager.startingLife,Game.Manager.lifeStep);
	}
	public int CoinLock(){
		return CheckLock(Game.Manager.CoinRate,Game.Manager.startingCoinRate,Game.Manager.coinRateStep);
	}
	public int LineLock(){
		return CheckLock(Game.Manager.ArmyHeight,Game.Manager.startingArmyHeight,Game.Manager.lineStep);
	}
	/// <summary>
	/// Lets at most one upgrade step per player level band, returning the level up to which the
	/// item is locked. The checks run in order, so the level gates win over the max check. For
	/// example, with start 20 and step 5: cur 25 at Level 3 returns 4; at Level 6 it returns 0; cur
	/// 40 at Level 20 exceeds 35 and returns -1, meaning maxed. 0 means it may be bought.
	/// </summary>
	private int CheckLock(int cur,int start,int step){
		if (Game.Manager.Level<=4 && cur>start) {
			return 4;
		}
		if (Game.Manager.Level<=9 && cur>start+step) {
			return 9;
		}
		if (Game.Manager.Level<=14 && cur>start+2*step) {
			return 14;
		}
		if (cur>start+3*step) {
			return -1;
		}
		return 0;
	}
		
	/// <summary>
	/// Only a positive level gate counts as locked; a maxed item (-1) does not. CrystalMax has no
	/// case and is never locked.
	/// </summary>
	public bool IsLocked(storeItem item){
		bool result=false;
		switch (item) {
		case storeItem.Line:
			if (CheckLock(Game.Manager.ArmyHeight,Game.Manager.startingArmyHeight,Game.Manager.lineStep)>0) {
				result= true;
			}
			break;
		case storeItem.HeroChance:
			if (CheckLock(Game.Manager.HeroChance,Game.Manager.startingHeroChance,Game.Manager.heroChanceStep)>0) {
				result =true;
			}
			break;
		case storeItem.Life:
			if (CheckLock(Game.Manager.Life,Game.Manager.startingLife,Game.Manager.lifeStep)>0) {
				result= true;
			}
			break;
		case storeItem.CoinRate:
			if (CheckLock(Game.Manager.CoinRate,Game.Manager.startingCoinRate,Game.Manager.coinRateStep)>0) {
				result= true;
			}
			break;
		}
		return result;
	}
	/// <summary>
	/// CrystalMax is capped at a fixed 10 rather than through CheckLock's step bands.
	/// </summary>
	public bool IsMax(storeItem item){
		bool result= false;
		switch (item) {
		case storeItem.Line:
			if (CheckLock(Game.Manager.ArmyHeight,Game.Manager.startingArmyHeight,Game.Manager.lineStep)==-1) {
				result= true;
			}
			break;
		case storeItem.HeroChance:
			if (CheckLock(Game.Manager.HeroChance,Game.Manager.startingHeroChance,Game.Manager.heroChanceStep)==-1) {
				result= true;
			}
			break;
		case storeItem.Life:
			if (CheckLock(Game.Manager.Life,Game.Manager.startingLife,Game.Manager.lifeStep)==-1) {
				result= true;
			}
			break;
		case storeItem.CoinRate:
			if (CheckLock(Game.Manager.CoinRate,Game.Manager.startingCoinRate,Game.Manager.coinRateStep)==-1) {
				result= true;
			}
			break;
		case storeItem.CrystalMax:
			if (Game.Manager.CrystalsMax>=10) {
				result= true;
			}
			break;
		}
		return result;
	}
	/// <summary>
	/// Returns CheckLock's raw code (4, 9 or 14 for a level gate, -1 for maxed, 0 for open).
	/// CrystalMax always returns 0.
	/// </summary>
	public int LockLvl(storeItem item){
		int result=0;
		switch (item) {
		case storeItem.Line:
			result=CheckLock(Game.Manager.ArmyHeight,Game.Manager.startingArmyHeight,Game.Manager.lineStep);
			break;
		case storeItem.HeroChance:
			result=CheckLock(Game.Manager.HeroChance,Game.Manager.startingHeroChance,Game.Manager.heroChanceStep);
			break;
		case storeItem.Life:
			result=CheckLock(Game.Manager.Life,Game.Manager.startingLife,Game.Manager.lifeStep);
			break;
		case storeItem.CoinRate:
			result=CheckLock(Game.Manager.CoinRate,Game.Manager.startingCoinRate,Game.Manager.coinRateStep);
			break;
		}
		return result;
	}
}
