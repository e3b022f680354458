/*
 * Runs the enemy side's turn as a chain of phases. Play and Attack gather attackers,
 * NextGroupAttack fires them group by group (troops, archers, mages, medics), and then MoveArmy,
 * SpawnUnits and UnfreezeUnits run before FinishedPlaying hands control back through
 * Game.Manager.AIFinished. Phases that start animated work wait on counters (attackingUnits,
 * unitsToMove, unitsToSpawn, frozenUnits), which the callbacks UnitsAttacked, UnitArrived,
 * UnitSpawned and UnitUnfrozed count down, moving on at zero. When a counter stays zero, or
 * benchmark mode is on, the next phase is called at once. It also holds the enemy's life, and a
 * drop to zero or below ends the game as a win.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIManager : MonoBehaviour {
	
	public int life;
	private int _life;
	/// <summary>
	/// Displayed life, kept apart from life; setting it refreshes the UI, and the call is guarded
	/// because UI can still be null here.
	/// </summary>
	public int tempLife{
		get{
			return _life;
		}
		set{
			_life = value;
			if (Game.Manager.UI != null){
				Game.Manager.UI.UpdateAILife();
			}
		}
	}
	
	public int waitTurns;
	private int unitsToMove;
	private int unitsToSpawn;
	private AttackGroup attackGroup;
	
	public int attackingUnits;
	private int frozenUnits;
	public List<Enemy> UnitsToDoAttack;
	public List<Enemy> FrozenEnemies;
	
	public bool enemyArrowSounded;
	public bool enemyHitSounded;
	
	public int baseLife = 1; // just to make sure
	
	// Use this for initialization
	void Awake () {
		Game.Manager.AI = this;
	}
	
	public void Initialize(){
		// clear list
		UnitsToDoAttack = new List<Enemy>();
		FrozenEnemies = new List<Enemy>();
		// Define starting values
		life = Game.Manager.enemyLife;
		tempLife = life;
		baseLife = life;
		waitTurns = Game.Manager.enemyWaitTurns;
	}
	
	void Start () {
		Initialize();
	}
	
	public void Play(){
		if (Game.Manager.debug){	
			Game.Manager.writer.WriteLine(" - Ai is about to Play");
		}
		Game.Manager.UI.EnemyAttack();
		Attack();
	}
	
	public void Attack(){
		enemyArrowSounded = false;
		enemyHitSounded = false;
		// Find units that will attack
		for (int i = 0; i < Game.Manager.width; i++){
			// Only the front-most unit of each lane, scanning from row 0, can attack, and only if
			// it is melee; a lane whose first unit is an archer, mage, medic or frozen adds
			// nothing here.
			Enemy tempEnemy = FindFirstTroopInLaneStartingAt (i, 0);
			if (tempEnemy != null){
				if (tempEnemy.type != unit.archer && 
				    tempEnemy.type != unit.mage &&
				    tempEnemy.type != unit.medic &&
				    tempEnemy.type != unit.frozen){
					UnitsToDoAttack.Add (tempEnemy);
				}
			}
		}
		// Archers, mages and medics attack from any cell, so every one on the board is added
		// whatever its place in its lane.
		foreach(KeyValuePair<Vector2, Enemy> pair in Game.Manager.EnemyUnits){
			if (pair.Value.type == unit.archer || pair.Value.type == unit.mage || pair.Value.type == unit.medic){
				UnitsToDoAttack.Add (pair.Value);
			}
		}
		attackGroup = AttackGroup.troops;
		NextGroupAttack();
	}
	
	public void NextGroupAttack(){
		// The counter is zeroed before each group so that UnitsAttacked can count this group's
		// attacks back down.
		attackingUnits = 0;
		// Once the game is over, the remaining groups are skipped and the turn ends through
		// AttackEnded.
		if (Game.Manager.gameIsOver){
			attackGroup = AttackGroup.done;
		}
		switch (attackGroup){
		case AttackGroup.troops: 
			List<Enemy> troopUnits = UnitsToDoAttack.FindAll(troop => troop.type == unit.sword || troop.type == unit.spear || troop.type == unit.barbarian);
			foreach (Enemy e in troopUnits){
				e.Attack();
			}
			attackGroup = AttackGroup.archers;
			// If none of this group's attacks raised attackingUnits, or in benchmark mode, the
			// next group runs at once; otherwise UnitsAttacked advances the chain when the count
			// returns to zero.
			if (attackingUnits == 0 || Game.Manager.benchmark){
				NextGroupAttack ();
			} else {
				Game.Manager.Sound.Play(sfx.Knight);
			}
	   		break;
		case AttackGroup.archers: 
			List<Enemy> archerUnits = UnitsToDoAttack.FindAll(troop => troop.type == unit.archer);
			foreach (Enemy e in archerUnits){
				e.Attack();
			}
			attackGroup = AttackGroup.mages;
			if (attackingUnits == 0 || Game.Manager.benchmark){
				NextGroupAttack ();
			}
	   		break;
		case AttackGroup.mages:
			List<Enemy> mageUnits = UnitsToDoAttack.FindAll(troop => troop.type == unit.mage);
			foreach (Enemy e in mageUnits){
				e.Attack();
			}
			attackGroup = AttackGroup.medics;
			if (attackingUnits == 0 || Game.Manager.benchmark){
				NextGroupAttack ();
			} else {
				Game.Manager.Sound.Play(sfx.Mage);
			}
	   		break;
		case AttackGroup.medics:
			List<Enemy> medicUnits = UnitsToDoAttack.FindAll(troop => troop.type == unit.medic);
			foreach (Enemy e in medicUnits){
				e.Attack();
			}
			attackGroup = AttackGroup.done;
			if (attackingUnits == 0 || Game.Manager.benchmark){
				NextGroupAttack ();
			} else {
				Game.Manager.Sound.Play(sfx.Medic);
			}
	   		break;
		case AttackGroup.done:
			attackingUnits = 0;
			AttackEnded();
	   		break;
		default:
	   		break;
		}
	}
	
	public void UnitsAttacked(){
		// defines the end of the attack, and starts the move phase
		attackingUnits--;
		// The last pending attack of a group moves on to the next group; if an attack ended the
		// game, GameOver is raised from here.
		if (attackingUnits == 0){
			NextGroupAttack();
			if (Game.Manager.gameIsOver){
				Game.Manager.GameOver();
			}
		}
	}
	
	public void AttackEnded(){
		if (Game.Manager.debug){
			Game.Manager.writer.WriteLine(" - Ai Did the attacks");
		}
		if (!Game.Manager.gameIsOver){
			MoveArmy();
		}
	}
	
	public void MoveArmy(){
		// Find units that need to move
		unitsToMove = 0;
		for (int i = 0; i < Game.Manager.width; i++){
			// A lane moves only when its front cell, row 0, is empty.
			if (!Game.Manager.EnemyUnits.ContainsKey(new Vector2(i,0))){
				MoveUnitAtLane(i);
			}
		}
		if (unitsToMove == 0 || Game.Manager.benchmark){
			SpawnUnits();
		}
	}
	
	public void MoveUnitAtLane(int lane){
		int row = 1;
		Enemy tempEnemy = FindFirstTroopInLaneStartingAt (lane, 1);
		if (tempEnemy != null){
			// Every cell from targetRow to the back row is read with the dictionary indexer, so
			// the units behind the first one must sit in consecutive rows. Example: with
			// enemyHeight 4 and the first unit at row 2, rows 2 and 3 get WalkDown(0) and
			// WalkDown(1), and unitsToMove rises by 2.
			int targetRow = (int)tempEnemy.cords.y;
			row = targetRow;
			
			while (row < Game.Manager.enemyHeight){
				unitsToMove++;
				Game.Manager.EnemyUnits[new Vector2(lane, row)].WalkDown(row-targetRow);
				row++;
			}
		}
	}
	
	/// <summary>
	/// Scans a lane from the given row toward enemyHeight and returns the first unit of any type,
	/// or null if the rest of the lane is empty.
	/// </summary>
	public Enemy FindFirstTroopInLaneStartingAt(int lane, int row){
		Enemy tempEnemy = null;
		while (tempEnemy == null && row < Game.Manager.enemyHeight){
			if (Game.Manager.EnemyUnits.ContainsKey(new Vector2(lane,row))){
				tempEnemy = Game.Manager.EnemyUnits[new Vector2(lane,row)];
			}
			row++;
		}
		return tempEnemy;
	}
	
	public void UnitArrived(){
		unitsToMove--;
		if (unitsToMove == 0){
			SpawnUnits();
		}
	}
	
	public void SpawnUnits(){
		if (Game.Manager.debug){
			Game.Manager.writer.WriteLine(" - Ai Did move it's units");
		}
		// The number of empty cells on the enemy grid; example: width 5, enemyHeight 3 and 12
		// units leave 3 to spawn, which UnitSpawned counts down.
		unitsToSpawn = Game.Manager.width * Game.Manager.enemyHeight - Game.Manager.EnemyUnits.Count;
		if (unitsToSpawn == 0){
			UnfreezeUnits();
		} else {
			// Every empty cell gets a new enemy from the prefab, and Spawn is given its grid
			// coordinates.
			for (int j = 0; j < Game.Manager.enemyHeight; j++){
				for (int i = 0; i < Game.Manager.width; i++){
					if (!Game.Manager.EnemyUnits.ContainsKey(new Vector2(i,j))){
						GameObject myEnemy = (GameObject)Instantiate(Game.Manager.Builder.enemyPrefab);
						Enemy enemyScript = myEnemy.GetComponent<Enemy>();
						enemyScript.Spawn(new Vector2(i,j));
					}
				}
			}
			Game.Manager.Sound.Play(sfx.Spawn);
			if (Game.Manager.benchmark){
				UnfreezeUnits();
			}
		}
	}
	
	public void UnitSpawned(){
		unitsToSpawn--;
		if (unitsToSpawn == 0){
			UnfreezeUnits();
		}
	}
	
	public void UnfreezeUnits(){
		if (Game.Manager.debug){
			Game.Manager.writer.WriteLine(" - Ai Spawned his units");
		}
		// frozenUnits is taken from the list before it is cleared, so UnitUnfrozed counts down
		// from the number of units thawed here.
		frozenUnits = FrozenEnemies.Count;
		if (frozenUnits == 0 && (!Game.Manager.benchmark)){
			FinishedPlaying();
		} else {
			foreach (Enemy enemy in FrozenEnemies){
				enemy.UnFroze();
			}
			FrozenEnemies.Clear();
		}
	}
	
	public void UnitUnfrozed(){
		frozenUnits--;
		if (frozenUnits == 0){
			FinishedPlaying();
		}
	}
	
	public void FinishedPlaying(){
		if (Game.Manager.debug){
			Game.Manager.writer.WriteLine(" - Ai unfroze it's units");
		}
		Game.Manager.UI.UpdateTurn();
		if (Game.Manager.debug){
			Game.Manager.writer.WriteLine(" - Ai Finished Playing");
		}
		Game.Manager.AIFinished();
	}
	
	public void Heal(int AP){
		// Healing is capped at baseLife; example: with baseLife 10, life 8 and AP 5, life becomes
		// 10 rather than 13.
		if (life + AP > baseLife){
			life = baseLife;
			tempLife = baseLife;
		} else {
			life+=AP;
			tempLife +=AP;
		}
	}
	
	public void GotAttacked(int damage){
		Game.Manager.scoreDamageToEnemy += damage;
		LooseLife(damage);
	}
	
	/// <summary>
	/// The gameIsOver check sets the win flags only once, even if later hits push life further
	/// below zero.
	/// </summary>
	public void LooseLife(int damage){
		life -= damage;
		if (life <= 0 && !Game.Manager.gameIsOver){
			Game.Manager.won = true;
			Game.Manager.gameIsOver = true;	
		}
	}
}
