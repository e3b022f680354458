using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// The game's core for the whole run: saved stats, settings, navigation between scenes, and the
/// battle's chain of moves, combos, attacks, refills and enemy turns. Coroutines run on the
/// scene's behaviours.
/// </summary>
public class GameManager {
	#region Managers
	public LevelManager Lvls = new LevelManager();
	public AdManager Ads = new AdManager();
	public FBManager FBHandler = new FBManager();
	public Soomla.BlackSmith.StoreHandler Handler;
	public BenchmarkManager Benchmark = new BenchmarkManager();
	public AIManager AI;
	public BotManager Bot;
	public LevelBuilder Builder;
	public UIManager UI;
	public SoundManager Sound;
	public MapManager Map;
	public StoreManager Store;
	public LvlPopUp PopUp;
	public BenchMarkMenuManager benchmarkMenu;
	public GoogleAnalytics Google;
	public CrystalCounter CrystalTimer;
	public Dimm dimm;
	public CameraScaler GraphicScaler;
	public SurrenderManager SurrenderPop;
	public InstructionListPopUp InstructionListPop;
	public AchievementProgress AchievementProgress;
	public Button slideMenu;
	#endregion

	#region Prefabs
	public GameObject effect { get { return Prefab("Effect"); } }
	public GameObject comboFx { get { return Prefab("ComboFx"); } }
	public GameObject comboFxHero { get { return Prefab("ComboFxHero"); } }
	public GameObject healFx { get { return Prefab("HealFx"); } }
	public GameObject mageFx { get { return Prefab("MageFx"); } }
	public GameObject spawnFx { get { return Prefab("SpawnFx"); } }
	public GameObject badge { get { return Prefab("Badge"); } }
	public GameObject scrollPrefab { get { return Prefab("Scroll"); } }
	public GameObject crystalRefilled { get { return Prefab("CrystalRefilled"); } }
	public GameObject crystalShards { get { return Prefab("CrystalShards"); } }
	public GameObject shuffle;
	#endregion

	#region Saved stats
	public int Level { get { return PlayerPrefs.GetInt("Level", 1); } set { PlayerPrefs.SetInt("Level", value); } }
	public int Coins { get { return PlayerPrefs.GetInt("Coins"); } set { PlayerPrefs.SetInt("Coins", value); } }
	public int Crystals { get { return PlayerPrefs.GetInt("Crystals", CrystalsMax); } set { PlayerPrefs.SetInt("Crystals", value); } }
	public int CrystalsMax { get { return PlayerPrefs.GetInt("CrystalsMax", startingCrystalsMax); } set { PlayerPrefs.SetInt("CrystalsMax", value); } }
	public int Life { get { return PlayerPrefs.GetInt("Life", startingLife); } set { PlayerPrefs.SetInt("Life", value); } }
	// The battle's chance follows it: a preset benchmark level sets its chance here.
	public int HeroChance { get { return PlayerPrefs.GetInt("HeroChance", startingHeroChance); } set { PlayerPrefs.SetInt("HeroChance", value); heroChance = value; } }
	public int CoinRate { get { return PlayerPrefs.GetInt("CoinRate", startingCoinRate); } set { PlayerPrefs.SetInt("CoinRate", value); } }
	public int ArmyHeight { get { return PlayerPrefs.GetInt("ArmyHeight", startingArmyHeight); } set { PlayerPrefs.SetInt("ArmyHeight", value); } }
	public int AdBlock { get { return PlayerPrefs.GetInt("AdBlock"); } set { PlayerPrefs.SetInt("AdBlock", value); } }
	public bool brag = PlayerPrefs.GetInt("FBBrag") == 1;
	public string ID {
		get {
			if (!PlayerPrefs.HasKey("ID")) PlayerPrefs.SetString("ID", System.Guid.NewGuid().ToString());
			return PlayerPrefs.GetString("ID");
		}
	}
	// A guide is seen once NextGuide saves "first" + its subject.
	public int firstBattle { get { return PlayerPrefs.GetInt("firstBattle"); } }
	public int firstChampion { get { return PlayerPrefs.GetInt("firstChampion"); } }
	public int firstEnemyAttack { get { return PlayerPrefs.GetInt("firstEnemyAttack"); } }
	public int firstWounded { get { return PlayerPrefs.GetInt("firstWounded"); } }
	public int firstMap { get { return PlayerPrefs.GetInt("firstMap"); } }
	public int firstStore { get { return PlayerPrefs.GetInt("firstStore"); } }
	public int firstArcher { get { return PlayerPrefs.GetInt("firstArcher"); } }
	public int firstMage { get { return PlayerPrefs.GetInt("firstMage"); } }
	public int firstMedic { get { return PlayerPrefs.GetInt("firstMedic"); } }
	public int firstAchievement { get { return PlayerPrefs.GetInt("firstAchievement"); } }
	#endregion

	#region Settings
	// Each upgrade may rise four steps above its start; LevelManager's locks and costs count in steps.
	public int startingArmyHeight = 3, startingHeroChance = 0, startingLife = 20, startingCoinRate = 1, startingCrystalsMax = 5;
	public int lineStep = 1, heroChanceStep = 5, lifeStep = 5, coinRateStep = 1, crystalMaxStep = 1;
	public int crystalTime = 20;
	public int crystalCost = 100;
	public float speed = 10f;
	public float pixelToUnits = 100f;
	public float defaultWidth = 640f;
	public float widthPercent = 1f;
	public float bannerSize = 100f;
	public float scale, customScreenHeight, bottomOffset, resolutionSpeed;
	public float timeTipInterval = 5f;
	public float swypeNarow = 10f;
	public bool debug;
	public System.IO.TextWriter writer;
	public bool pc = true;
	#endregion

	#region Battle state
	public int width = 5, myHeight = 3, enemyHeight = 1, enemyLife = 30, enemyWaitTurns = 2;
	public int life, baseLife = 20, heroChance, turn;
	private int _tempLife;
	/// <summary>
	/// The life shown, which falls as the enemy's blows land; each write refreshes the display.
	/// </summary>
	public int tempLife {
		get { return _tempLife; }
		set {
			_tempLife = value;
			if (UI != null) UI.UpdateLife();
		}
	}
	public bool won, gameIsOver, canTouch;
	// The board waits for the player's next move: a guide or pop-up closed now gives touch back.
	public bool waitingForMove;
	public Unit source, touchedUnit;
	public Dictionary<Vector2, Unit> Units = new Dictionary<Vector2, Unit>();
	public Dictionary<Vector2, Enemy> EnemyUnits = new Dictionary<Vector2, Enemy>();
	public Dictionary<Vector2, Vector3> gridPositions = new Dictionary<Vector2, Vector3>();
	public Dictionary<Vector2, Vector3> enemyGridPositions = new Dictionary<Vector2, Vector3>();
	public List<Unit> ComboList = new List<Unit>();
	public List<Unit> CapableForCombo = new List<Unit>();
	public List<Unit> MoveUpGroup = new List<Unit>();
	public List<Unit> HeroList = new List<Unit>();
	public List<Unit> UnfrozedUnits = new List<Unit>();
	public List<unit> KindOfCombo = new List<unit>();
	public Dictionary<unit, int> KilledUnits = new Dictionary<unit, int>();
	public List<unit> AttackedByUnit = new List<unit>();
	public List<unit> unitRestriction = new List<unit>() { unit.sword, unit.barbarian, unit.spear };
	public List<unit> enemyRestriction = new List<unit>() { unit.sword, unit.spear, unit.barbarian };
	public int comboStreak, maxComboStreak, combo3Counter, combo4Counter, combo5Counter, combo6Counter, comboHugeCounter;
	public int heroesUsed, doubleHeroesUsed, scoreHeroUsed, scoreKilledUnits, scoreDamageToEnemy, score;
	public bool scoreBronze, scoreSilver, scoreGold;
	public float lanesWaveHitSounded, arrowWaveSounded;
	public List<Coin> CoinList = new List<Coin>();
	public int lastLevel;
	public bool retry, gotoNextLevel, unlockedUnit, showEndScene, showCrystalBuy, showCoinBuy, showWelcomePopUp, haveToBrag;
	public unit unlockedType;
	public bool adsOn;
	public bool googleGameOn { get { return Social.localUser.authenticated; } }
	public bool benchmark, bot;
	public int benckmarkLoops = 10;

	private int filled, waiting, arrived, counted4, counted5, counted6;
	private bool ended, shuffled;
	private InstructionManager guide;
	private first guideSubject;
	private List<first> guides = new List<first>();
	private Crypto crypto = new Crypto();
	#endregion

	public GameManager() {
		FixScreen();
	}

	/// <summary>
	/// Art is drawn for defaultWidth; the camera leaves the banner's height free unless ads are blocked.
	/// </summary>
	void FixScreen() {
		scale = Screen.width / defaultWidth;
		resolutionSpeed = scale;
		bottomOffset = AdBlock == 0 ? bannerSize : 0;
		customScreenHeight = Screen.height - bottomOffset;
	}

	GameObject Prefab(string name) {
		return (GameObject)Resources.Load("Prefabs/" + name);
	}

	GameObject Show(string prefab, Vector3 position) {
		GameObject obj = (GameObject)Object.Instantiate(Prefab(prefab), position, Quaternion.identity);
		obj.transform.parent = GameObject.Find("Graphics").transform;
		return obj;
	}

	#region Navigation
	void Load(string scene) {
		CoinList.Clear();
		Units.Clear();
		EnemyUnits.Clear();
		guides.Clear();
		source = null;
		touchedUnit = null;
		Application.LoadLevel(scene);
	}

	public void GotoMap() { Load("Map"); }
	public void GotoStore() { Load("Store"); }
	public void GotoBenchmark() { Load("Benchmark"); }
	public void GotoCredits() { Load("Credits"); }
	public void GotoEndScene() { Load("EndScene"); }
	public void GotoShowCase() { Load("ShowCase"); }

	public void RalvenorLink() {
		Application.OpenURL("https://www.example.com/ralvenor");
	}

	public void MyAd() {
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.traptics");
	}

	public void SlideMenu() {
		Vector3 open = slideMenu.initCords + new Vector3(Application.loadedLevelName == "Game" ? 2.25f : 1.1f, 0);
		if (slideMenu.gotoCords != open) {
			slideMenu.gotoCords = open;
			Sound.Play(sfx.SlideIn);
		} else {
			slideMenu.gotoCords = slideMenu.initCords;
			Sound.Play(sfx.SlideOut);
		}
		slideMenu.moving = true;
	}

	public void SurrenderPopUp(bool leaveNow) {
		// After the battle is over there is nothing to surrender: leave at once.
		if (leaveNow || gameIsOver) {
			if (retry) {
				retry = false;
				Restart();
			} else {
				GotoMap();
			}
		} else if (SurrenderPop == null) {
			Show("SurrenderPopUp", new Vector3(0, Screen.height / pixelToUnits, -4));
		}
	}

	public void Surrender() {
		bool again = retry;
		SurrenderPop.Exit();
		UseCrystal();
		if (again) {
			Restart();
		} else {
			GotoMap();
		}
	}

	public void InstructionListPopUp() {
		if (InstructionListPop == null) Show("InstructionList", Vector3.zero);
	}

	public void AchievementListPopUp() {
		if (AchievementProgress == null) Show("AchievementProgress", new Vector3(0, 0, -4));
	}

	/// <summary>
	/// Shows the guide for the subject, or queues it while another guide is up.
	/// </summary>
	public void Guide(first subject) {
		if (guide != null) {
			if (subject != guideSubject && !guides.Contains(subject)) guides.Add(subject);
			return;
		}
		guideSubject = subject;
		guide = Show("Guide", Vector3.zero).GetComponent<InstructionManager>();
		guide.Initialize(subject);
	}

	public void NextGuide(first subject) {
		PlayerPrefs.SetInt("first" + subject.ToString(), 1);
		guide = null;
		if (guides.Count > 0) {
			first next = guides[0];
			guides.RemoveAt(0);
			Guide(next);
		}
	}
	#endregion

	#region Coins, crystals and the store
	public void GainCoins(int amount) {
		Coins += amount;
	}

	/// <summary>
	/// A coin tossed from a kill or a combo is earned here; the others show an award already gained.
	/// </summary>
	public void NewCoin(Vector3 position, bool withToss) {
		if (withToss) GainCoins(1);
		Coin coin = ((GameObject)Object.Instantiate(Prefab("Coin"), position, Quaternion.identity)).GetComponent<Coin>();
		coin.Spawn(position, withToss);
	}

	public void CollectCoins() {
		if (Builder != null) {
			Builder.StartCoroutine(Builder.CollectCoinsRoutine());
		} else {
			foreach (Coin coin in CoinList) coin.StartCoroutine(coin.DelayCoinReturn());
		}
	}

	public void CoinArrived() {
		if (CoinList.Count == 0) Sound.Play(sfx.CoinLast);
		if (Map != null) Map.UpdateUI();
		if (Store != null) Store.myCoins.text = Coins.ToString();
	}

	public void FreeCoins() {
		GainCoins(1000);
		CoinArrived();
	}

	public void GainCrystals(int amount) {
		Crystals += amount;
		if (Crystals >= CrystalsMax) CrystalTimer.running = false;
		if (Map != null) Map.UpdateUI();
	}

	void UseCrystal() {
		Crystals--;
		RunCrystalTimer();
	}

	/// <summary>
	/// Under the cap the refill timer runs; it stops itself once the crystals are full.
	/// </summary>
	void RunCrystalTimer() {
		if (!CrystalTimer.running) CrystalTimer.ResetCounter();
	}

	public void CrystalPurchase(int amount) {
		if (Coins >= crystalCost * amount && Crystals + amount <= CrystalsMax) {
			Coins -= crystalCost * amount;
			GainCrystals(amount);
			Sound.Play(sfx.CrystalRecharge);
			Map.crystalPopUp.Exit();
		} else {
			Sound.Play(sfx.Invalid);
		}
	}

	public void Upgrade(storeItem item) {
		Coins -= Lvls.StorePopUpCost(item);
		switch (item) {
		case storeItem.Line: ArmyHeight += lineStep; break;
		case storeItem.HeroChance: HeroChance += heroChanceStep; break;
		case storeItem.Life: Life += lifeStep; break;
		case storeItem.CoinRate: CoinRate += coinRateStep; break;
		case storeItem.CrystalMax: CrystalsMax += crystalMaxStep; RunCrystalTimer(); break;
		}
		Sound.Play(sfx.Upgrade);
	}

	/// <summary>
	/// Raises every upgrade as far as the level locks allow.
	/// </summary>
	public void UpgradeAll() {
		int steps = Level <= 4 ? 1 : Level <= 9 ? 2 : Level <= 14 ? 3 : 4;
		ArmyHeight = startingArmyHeight + steps * lineStep;
		HeroChance = startingHeroChance + steps * heroChanceStep;
		Life = startingLife + steps * lifeStep;
		CoinRate = startingCoinRate + steps * coinRateStep;
		CrystalsMax = 10;
		RunCrystalTimer();
		if (Store != null) Store.Initialize();
	}

	public void UnlockAllLevels() {
		Level = 20;
		GotoMap();
	}

	public void ResetGame() {
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("LastCrystal", System.DateTime.Now.ToBinary().ToString());
		brag = false;
		FixScreen();
		GotoMap();
	}

	public void EnableAdBlock() {
		AdBlock = 1;
		Ads.DestroyBanner();
		FixScreen();
		Load(Application.loadedLevelName);
	}

	public void TryToBuyAdBlock() {
		Soomla.StoreInventory.BuyItem("AdBlock");
	}
	#endregion

	#region Scores and Play Games
	public string Encrypt(int value, string key) {
		return crypto.EncryptData(value.ToString(), key.PadRight(32, '*'));
	}

	/// <summary>
	/// Gives 0 for a value that does not decrypt under the key.
	/// </summary>
	public int Decrypt(string value, string key) {
		try {
			return int.Parse(crypto.DecryptData(value, key.PadRight(32, '*')));
		} catch (System.Exception) {
			return 0;
		}
	}

	public void SyncScores() {
		int overall = 0;
		for (int lvl = 1; lvl <= 20; lvl++) {
			if (PlayerPrefs.HasKey("Level" + lvl + "Score")) {
				int best = Decrypt(PlayerPrefs.GetString("Level" + lvl + "Score"), "Level" + lvl);
				overall += best;
				GoogleSubmitScore(lvl, best);
			}
		}
		Social.ReportScore(overall, Lvls.GoogleGame["Overall"], (bool done) => {});
	}

	public void GoogleSubmitScore(int lvl, int value) {
		Social.ReportScore(value, Lvls.GoogleGame["Level" + lvl], (bool done) => {});
	}

	public void ShowLeaderBoard() {
		if (Social.localUser.authenticated) {
			Social.ShowLeaderboardUI();
		} else {
			Social.localUser.Authenticate((bool signedIn) => {
				if (signedIn) {
					SyncScores();
					Social.ShowLeaderboardUI();
				}
			});
		}
	}
	#endregion

	#region Level flow
	/// <summary>
	/// A level needs a crystal; without one the map opens on the crystal pop-up.
	/// </summary>
	public void PrepairLoadLevel(int lvl) {
		if (Crystals <= 0) {
			RetryDeny();
			return;
		}
		benchmark = false;
		bot = false;
		lastLevel = lvl;
		heroChance = HeroChance;
		LoadLevel(Lvls.LevelWidth(lvl), ArmyHeight, Lvls.LevelEnemyHeight(lvl), Lvls.LevelEnemyLife(lvl), Lvls.LevelEnemyWait(lvl), Lvls.PlayerArmy(lvl), Lvls.LevelEnemyArmy(lvl));
	}

	public void LoadLevel(int theWidth, int theMyHeight, int theEnemyHeight, int theEnemyLife, int enemyWait, List<unit> units, List<unit> enemies) {
		width = theWidth;
		myHeight = theMyHeight;
		enemyHeight = theEnemyHeight;
		enemyLife = theEnemyLife;
		enemyWaitTurns = enemyWait;
		unitRestriction = new List<unit>(units);
		enemyRestriction = new List<unit>(enemies);
		baseLife = Life;
		Load("Game");
	}

	/// <summary>
	/// The same battle again, with the settings it was loaded with.
	/// </summary>
	public void Restart() {
		if (Crystals <= 0) {
			RetryDeny();
			return;
		}
		Load("Game");
	}

	public void RetryDeny() {
		Sound.Play(sfx.Deny);
		showCrystalBuy = true;
		GotoMap();
	}

	public void ShowNextLevel() {
		// There is no level after the last one.
		gotoNextLevel = lastLevel < 20;
		GotoMap();
	}

	/// <summary>
	/// Starts a battle on the loaded Game scene: clears the last board, builds the new one and
	/// hands the first move to the player.
	/// </summary>
	public void Start() {
		foreach (Unit u in Units.Values) Object.Destroy(u.gameObject);
		foreach (Enemy e in EnemyUnits.Values) Object.Destroy(e.gameObject);
		Units.Clear();
		EnemyUnits.Clear();
		ComboList.Clear();
		CapableForCombo.Clear();
		MoveUpGroup.Clear();
		HeroList.Clear();
		UnfrozedUnits.Clear();
		KindOfCombo.Clear();
		KilledUnits.Clear();
		AttackedByUnit.Clear();
		CoinList.Clear();
		turn = comboStreak = maxComboStreak = combo3Counter = combo4Counter = combo5Counter = combo6Counter = comboHugeCounter = 0;
		counted4 = counted5 = counted6 = 0;
		heroesUsed = doubleHeroesUsed = scoreHeroUsed = scoreKilledUnits = scoreDamageToEnemy = score = 0;
		scoreBronze = scoreSilver = scoreGold = won = gameIsOver = ended = false;
		lanesWaveHitSounded = arrowWaveSounded = 0;
		source = touchedUnit = null;
		life = baseLife;
		tempLife = baseLife;
		AI.Initialize();
		Builder.Build(width, myHeight, enemyHeight);
		UI.UpdateTurn();
		UI.UpdateScore(0);
		PlayerTurn();
	}

	void PlayerTurn() {
		CheckComboInAllUnits();
		// A shuffle that left no line either: the frozen units thaw before the next one.
		if (CapableForCombo.Count == 0 && shuffled) {
			foreach (Unit u in Units.Values) if (u.type == unit.frozen) u.UnFroze();
			CheckComboInAllUnits();
		}
		shuffled = CapableForCombo.Count == 0;
		if (shuffled) {
			Shuffle();
			return;
		}
		waitingForMove = true;
		canTouch = BoardFree();
		if (benchmark) return;
		Builder.TimeTips(true);
		if (bot) Builder.StartCoroutine(BotMove());
	}

	/// <summary>
	/// The board takes taps only while it waits for the next move and no guide, achievement list
	/// or surrender pop-up is over it; a surrender pop-up that rolls out is closed.
	/// </summary>
	public bool BoardFree() {
		return waitingForMove && guide == null && AchievementProgress == null && (SurrenderPop == null || SurrenderPop.rollout);
	}

	IEnumerator BotMove() {
		yield return new WaitForSeconds(0.5f);
		if (!gameIsOver) Bot.Play();
	}

	public void CheckComboInAllUnits() {
		CapableForCombo.Clear();
		foreach (Unit u in Units.Values) {
			u.ApplyImage();
			u.CheckComboCapability();
		}
	}

	public unit ValidUnit() {
		return unitRestriction[Random.Range(0, unitRestriction.Count)];
	}

	/// <summary>
	/// Another type than the one given, when the army has another.
	/// </summary>
	public unit ValidUnit(unit not) {
		unit result = ValidUnit();
		while (result == not && unitRestriction.Count > 1) result = ValidUnit();
		return result;
	}

	public unit ValidEnemy() {
		return enemyRestriction[Random.Range(0, enemyRestriction.Count)];
	}

	public Unit RandomUnit() {
		return Units.Values.ElementAt(Random.Range(0, Units.Count));
	}

	public bool V3Equal(Vector3 a, Vector3 b) {
		return (a - b).magnitude < 0.01f;
	}
	#endregion

	#region Player move
	/// <summary>
	/// A tap on a second unit swaps it with the selected neighbour, or selects it instead.
	/// </summary>
	public void TrySwap(Unit target) {
		if (Mathf.Abs(source.cords.x - target.cords.x) + Mathf.Abs(source.cords.y - target.cords.y) == 1) {
			Swap(target);
		} else {
			source.selected = false;
			target.selected = true;
		}
	}

	public void Swype(swype direction) {
		Unit target = null;
		switch (direction) {
		case swype.up: target = source.UnitAbove(); break;
		case swype.down: target = source.UnitBelow(); break;
		case swype.left: target = source.UnitLeft(); break;
		case swype.right: target = source.UnitRight(); break;
		}
		if (target != null && target.type != unit.frozen && canTouch) {
			Swap(target);
		} else {
			source = null;
		}
	}

	/// <summary>
	/// Swaps the selected unit with the target. A swap that makes no line is refused: both units
	/// go to the other's place and come back.
	/// </summary>
	public void Swap(Unit target) {
		Unit mover = source;
		canTouch = waitingForMove = false;
		mover.selected = false;
		if (!benchmark) Builder.TimeTips(false);
		if (!target.CheckAroundForCombo(mover) && !mover.CheckAroundForCombo(target)) {
			Sound.Play(sfx.Stupid);
			mover.gotoCords = target.initCords;
			mover.stupidMove = true;
			target.gotoCords = mover.initCords;
			target.stupidMove = true;
			PlayerTurn();
			return;
		}
		turn++;
		comboStreak = 0;
		filled = 0;
		UnfrozedUnits.Clear();
		Vector2 cords = mover.cords;
		mover.cords = target.cords;
		target.cords = cords;
		Units[mover.cords] = mover;
		Units[target.cords] = target;
		mover.gotoCords = target.initCords;
		target.gotoCords = mover.initCords;
		if (benchmark) {
			mover.MoveReached();
			target.MoveReached();
		} else {
			mover.moving = true;
			target.moving = true;
		}
	}

	/// <summary>
	/// Both swapped units report here; the second starts the combo.
	/// </summary>
	public void ComboListFilled() {
		filled++;
		if (filled == 2) Combo();
	}

	void Combo() {
		if (ComboList.Count == 0) {
			EndOfMove();
			return;
		}
		comboStreak++;
		if (comboStreak > maxComboStreak) maxComboStreak = comboStreak;
		if (benchmark) Benchmark.lvl.combos++;
		Sound.Play(sfx.Combo1);
		foreach (unit kind in KindOfCombo) Sound.Play(UnitSound(kind));
		KindOfCombo.Clear();
		// A run of four, five, or six and more since the last combo has its own cry.
		if (combo6Counter + comboHugeCounter > counted6) {
			Sound.Play(sfx.SuperCombox6);
		} else if (combo5Counter > counted5) {
			Sound.Play(sfx.SuperCombox5);
		} else if (combo4Counter > counted4) {
			Sound.Play(sfx.SuperCombox4);
		}
		counted4 = combo4Counter;
		counted5 = combo5Counter;
		counted6 = combo6Counter + comboHugeCounter;
		// Champions in the line are used up; two in one line count for the tactical achievement.
		int heroes = ComboList.Count(u => u.hero);
		heroesUsed += heroes;
		scoreHeroUsed += heroes;
		if (heroes >= 2) doubleHeroesUsed++;
		if (!benchmark) {
			foreach (Unit hero in HeroList) {
				hero.ApplyImage();
				hero.HeroComboFx();
			}
			for (int i = 0; i < CoinRate; i++) NewCoin(ComboList[0].transform.position, true);
		}
		HeroList.Clear();
		waiting = ComboList.Count;
		foreach (Unit u in ComboList.ToArray()) {
			if (benchmark) {
				AfterComboAnim();
			} else {
				u.ComboFx();
			}
		}
	}

	sfx UnitSound(unit kind) {
		switch (kind) {
		case unit.barbarian: return sfx.Knight;
		case unit.spear: return sfx.Spear;
		case unit.archer: return sfx.Archer;
		case unit.mage: return sfx.Mage;
		case unit.medic: return sfx.Medic;
		}
		return sfx.Sword;
	}

	/// <summary>
	/// Once every unit of the combo has faded, they attack their lanes and leave the board.
	/// </summary>
	public void AfterComboAnim() {
		waiting--;
		if (waiting > 0) return;
		foreach (Unit u in ComboList) {
			u.Attack();
			Units.Remove(u.cords);
			if (benchmark) Object.Destroy(u.gameObject);
		}
		ComboList.Clear();
		int before = score;
		CalculateFinalScore();
		UI.UpdateScore(score - before);
		if (gameIsOver) {
			GameOver();
			return;
		}
		MoveUp();
	}

	/// <summary>
	/// Lifts the units under each gap, lowest first, so one lifted unit per lane calls the new
	/// units in from below; a lane emptied at its bottom only is refilled directly.
	/// </summary>
	void MoveUp() {
		MoveUpGroup.Clear();
		arrived = 0;
		for (int y = 0; y < myHeight - 1; y++) {
			for (int x = 0; x < width; x++) {
				Unit u;
				if (Units.TryGetValue(new Vector2(x, y), out u) && !Units.ContainsKey(new Vector2(x, y + 1))) {
					u.MoveUpPrepare();
				}
			}
		}
		for (int x = 0; x < width; x++) {
			if (!MoveUpGroup.Exists(u => u.cords.x == x) && !Units.ContainsKey(new Vector2(x, 0))) {
				FillUnitInLane(x);
			}
		}
		if (benchmark || MoveUpGroup.Count == 0) MoveUpDone();
	}

	/// <summary>
	/// A new unit enters the lane from under the screen and rises to the lowest free place.
	/// </summary>
	public void FillUnitInLane(int lane) {
		Unit u = ((GameObject)Object.Instantiate(Builder.unitPrefab)).GetComponent<Unit>();
		u.Initialize(new Vector2(lane, -1));
		u.Become(u.type);
		if (Random.Range(0, 100) < heroChance) u.BecomeHero();
		u.ApplyImage();
		if (!benchmark) u.PositionUnderLane(lane);
		u.MoveUpPrepare();
	}

	public void UnitArrived() {
		arrived++;
		if (arrived == MoveUpGroup.Count && Units.Count == width * myHeight) MoveUpDone();
	}

	/// <summary>
	/// The units that moved look for new lines: a chain combo raises the streak.
	/// </summary>
	void MoveUpDone() {
		foreach (Unit u in MoveUpGroup.ToArray()) u.FillComboList(true);
		MoveUpGroup.Clear();
		if (ComboList.Count > 0) {
			Combo();
		} else {
			EndOfMove();
		}
	}

	void EndOfMove() {
		foreach (Unit u in Units.Values.ToArray()) u.CheckFreeze();
		AI.waitTurns--;
		UI.UpdateTurn();
		if (AI.waitTurns > 0) {
			PlayerTurn();
			return;
		}
		AI.waitTurns = enemyWaitTurns;
		AI.Play();
		// Without animations the enemy turn is over when Play returns, and it never reports back.
		if (benchmark) AIFinished();
	}

	public void AIFinished() {
		if (gameIsOver) {
			GameOver();
			return;
		}
		PlayerTurn();
	}
	#endregion

	#region Shuffle
	/// <summary>
	/// A board with no possible line goes into the bag, is shuffled and comes back.
	/// </summary>
	void Shuffle() {
		if (benchmark) {
			Benchmark.lvl.shuffles++;
			Builder.ShuffleLevel();
			PlayerTurn();
			return;
		}
		canTouch = waitingForMove = false;
		Sound.Play(sfx.Sloop);
		Vector3 center = (gridPositions[Vector2.zero] + gridPositions[new Vector2(width - 1, myHeight - 1)]) / 2;
		shuffle = (GameObject)Object.Instantiate(Prefab("Shuffle"), center, Quaternion.identity);
		waiting = Units.Count;
		foreach (Unit u in Units.Values) u.PrepairMoveToBag();
	}

	public void UnitReachedShuffleBag() {
		waiting--;
		if (waiting > 0) return;
		Builder.ShuffleLevel();
		waiting = Units.Count;
		foreach (Unit u in Units.Values) u.PrepairMoveFromBag();
	}

	public void UnitReturnedFromShuffleBag() {
		waiting--;
		if (waiting > 0) return;
		Object.Destroy(shuffle);
		PlayerTurn();
	}
	#endregion

	#region Life and effects
	public void LooseLife(int damage) {
		life -= damage;
		if (life <= 0 && !gameIsOver) {
			won = false;
			gameIsOver = true;
		}
	}

	public void Heal(int amount) {
		life = Mathf.Min(baseLife, life + amount);
		tempLife = Mathf.Min(baseLife, tempLife + amount);
	}

	/// <summary>
	/// The stretched beam of a spell from the attacker to its target.
	/// </summary>
	public void LaneFx(Vector3 attacker, Vector3 target, attackType type) {
		Effect fx = ((GameObject)Object.Instantiate(effect, (attacker + target) / 2, Quaternion.identity)).GetComponent<Effect>();
		fx.distanceFromTarget = (target - attacker).magnitude;
		fx.AttackLaneFixSize();
		fx.anim.SetTrigger(type.ToString());
	}
	#endregion

	#region Level end
	/// <summary>
	/// Called from several places as a battle ends; the level end runs once.
	/// </summary>
	public void GameOver() {
		if (ended) return;
		ended = true;
		canTouch = waitingForMove = false;
		if (benchmark) {
			Benchmark.Finished();
			return;
		}
		Builder.TimeTips(false);
		Builder.LastAnimDelay();
	}

	/// <summary>
	/// A win reaches the next level (and may unlock a unit type); a defeat breaks a crystal.
	/// </summary>
	public void LevelFinished() {
		if (won) {
			if (lastLevel == Level) {
				Level++;
				List<unit> army = Lvls.PlayerArmy(Level);
				if (army.Count > Lvls.PlayerArmy(lastLevel).Count) {
					unlockedUnit = true;
					unlockedType = army[army.Count - 1];
				}
				showEndScene = lastLevel == 20;
				haveToBrag = brag;
				Google.LevelFinished();
			}
			if (firstAchievement == 0) {
				Guide(first.Achievement);
				return;
			}
		} else {
			UseCrystal();
		}
		PopUp.LevelEnd();
	}

	public void CalculateFinalScore() {
		score = scoreKilledUnits * 10 + scoreDamageToEnemy * 5 + scoreHeroUsed * 25 + maxComboStreak * 20 + Mathf.Max(life, 0) * 10;
		if (scoreBronze) score += 100;
		if (scoreSilver) score += 200;
		if (scoreGold) score += 300;
	}
	#endregion
}
