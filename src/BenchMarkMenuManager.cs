/*
 * Builds an on-screen settings menu for starting either a benchmark run or a custom or preset
 * level, backed by the shared Game.Manager. Awake copies the manager's current values into
 * editable strings, OnGUI draws text fields and toggles beside scene transforms, and StartGame
 * parses the strings back into the manager before calling LoadLevel. The strings are only parsed
 * in StartGame, so invalid text is held until then.
 */
using UnityEngine;
using System.Collections.Generic;

public class BenchMarkMenuManager : MonoBehaviour {
	/// <summary>
	/// Raw text of each GUI field; each one becomes a number only through int.TryParse in
	/// StartGame.
	/// </summary>
	private string width;
	private string myHeight;
	private string enemyHeight;
	private string enemyWait;
	private string life;
	private string enemyLife;
	private string heroChance;
	private string level;
	private bool benchmark;
	private string loops;
	private bool bot;
	public GameObject menuUnitPrefab;

	private bool showInput;
	/// <summary>
	/// Created empty in Awake and passed as the two armies to LoadLevel, but only on the
	/// custom-level path.
	/// </summary>
	public List<unit> menuUnits;
	public List<unit> enemyUnits;

	private GameObject graphic;
	private Rect graphicSize;
	public float scale;
	public float speed = 5f;

	/// <summary>
	/// Scene anchors: each control is drawn at the screen projection of its transform.
	/// </summary>
	public Transform widthT;
	public Transform myHeightT;
	public Transform enemyHeightT;
	public Transform enemyWaitT;
	public Transform lifeT;
	public Transform enemyLifeT;
	public Transform levelT;
	public Transform heroChanceT;
	public Transform benchmarkT;
	public Transform loopsT;
	public Transform botT;
	
	
	// Use this for initialization
	void Awake () {
		menuUnits = new List<unit>();
		enemyUnits = new List<unit> ();
		// Registering on Game.Manager lets the manager reach this menu, and seeding from its
		// fields makes the menu reopen with the last used settings; level always starts at "0",
		// the custom setup.
		Game.Manager.benchmarkMenu = this;
		width = Game.Manager.width.ToString();
		myHeight = Game.Manager.myHeight.ToString();
		enemyHeight = Game.Manager.enemyHeight.ToString();
		enemyWait = Game.Manager.enemyWaitTurns.ToString();
		enemyLife  =Game.Manager.enemyLife.ToString();
		life = Game.Manager.baseLife.ToString();
		heroChance = Game.Manager.heroChance.ToString();
		level = "0";
		benchmark = Game.Manager.benchmark;
		loops = Game.Manager.benckmarkLoops.ToString();
		bot = Game.Manager.bot;
		Game.Manager.canTouch = true;
	}
	
	void OnGUI () {
	// WorldToScreenPoint measures y from the bottom while GUI measures from the top, hence
	// Screen.height minus y. Example: anchor at (200, 100) on a 600-pixel screen gives a 30x30 box
	// at (185, 510).
	benchmark=	GUI.Toggle(new Rect(Camera.main.WorldToScreenPoint(benchmarkT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(benchmarkT.position).y+10,30,30),benchmark,"on");
		if(benchmark)
	loops=	GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(loopsT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(loopsT.position).y+10,30,30),loops);
	level=	GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(levelT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(levelT.position).y+10,30,30),level);
		// Custom fields appear only when the level text is exactly "0"; any other text, even
		// blank, hides them.
		if(level=="0")
		{
		width=	GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(widthT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(widthT.position).y+10,30,30),width);
		myHeight=	GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(myHeightT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(myHeightT.position).y+10,30,30),myHeight);
		enemyHeight=	GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(enemyHeightT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(enemyHeightT.position).y+10,30,30),enemyHeight);
		enemyWait=	GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(enemyWaitT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(enemyWaitT.position).y+10,30,30),enemyWait);
		life = GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(lifeT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(lifeT.position).y+10,30,30),life);
		enemyLife = GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(enemyLifeT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(enemyLifeT.position).y+10,30,30),enemyLife);
		heroChance = GUI.TextField(new Rect(Camera.main.WorldToScreenPoint(heroChanceT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(heroChanceT.position).y+10,30,30),heroChance);
			bot=	GUI.Toggle(new Rect(Camera.main.WorldToScreenPoint(botT.position).x-15,Screen.height-Camera.main.WorldToScreenPoint(botT.position).y+10,30,30),bot,"on");
		}
	}

	public void StartGame () {
		// A failed parse writes 0 into benckmarkLoops, so blank loop text means zero loops.
		int.TryParse(loops,out Game.Manager.benckmarkLoops);
		Game.Manager.benchmark = benchmark;

		int presetLevel = 0;
		// If parsing fails, presetLevel stays 0 and the custom branch runs.
		if(level != "0" && int.TryParse(level,out presetLevel) ) {
			Game.Manager.lastLevel = presetLevel;
			Game.Manager.Lvls.LevelMyLife(presetLevel);
			Game.Manager.Lvls.LevelHeroChance(presetLevel);
			Game.Manager.LoadLevel( Game.Manager.Lvls.LevelWidth(presetLevel),Game.Manager.Lvls.LevelMyHeight(presetLevel),Game.Manager.Lvls.LevelEnemyHeight(presetLevel),Game.Manager.Lvls.LevelEnemyLife(presetLevel),Game.Manager.Lvls.LevelEnemyWait(presetLevel),Game.Manager.Lvls.PlayerArmy(presetLevel),Game.Manager.Lvls.LevelEnemyArmy(presetLevel));
		}
		else{
		int theWidth, theMyHeight, theEnemyHeight, theEnemyWait, theLife, theEnemyLife;
		// Each failed parse leaves its value at 0, so a blank width loads a zero-width level.
		int.TryParse(width,out theWidth);
		int.TryParse(myHeight,out theMyHeight);
		int.TryParse(enemyHeight,out theEnemyHeight);
		int.TryParse(enemyWait,out theEnemyWait);
		int.TryParse(life,out theLife);
		int.TryParse(enemyLife,out theEnemyLife);
		// Parsed straight into the manager: bad text overwrites heroChance with 0.
		int.TryParse(heroChance,out Game.Manager.heroChance);
		// Bot and Life are only applied here; the preset path keeps the manager's previous values.
		Game.Manager.bot = bot;
		Game.Manager.Life = theLife;
		Game.Manager.LoadLevel(theWidth,theMyHeight,theEnemyHeight,theEnemyLife,theEnemyWait,menuUnits, enemyUnits);
		}

	}
}
