using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays benckmarkLoops battles in a row with the benchmark menu's settings and keeps each
/// battle's figures, then shows them on the Results scene.
/// </summary>
public class BenchmarkManager {
	public LvlStats lvl;
	public List<LvlStats> Stats = new List<LvlStats>();
	public int wins, minMoves, maxMoves, allTurns, minLife, maxLife, allLife, shuffles, combos, coins;

	public void Start () {
		Stats = new List<LvlStats>();
		wins = maxMoves = allTurns = maxLife = allLife = shuffles = combos = coins = 0;
		minMoves = minLife = int.MaxValue;
		NextBattle();
		// Without animations each bot move runs through at once; a finished battle starts the next.
		// The battle started here is played even when fewer loops are set.
		while (Game.Manager.bot && Stats.Count < Mathf.Max(Game.Manager.benckmarkLoops, 1)) {
			Game.Manager.Bot.Play();
		}
	}

	void NextBattle () {
		lvl = new LvlStats();
		Game.Manager.Start();
	}

	/// <summary>
	/// Called when a battle is over. Moves and life are counted over won battles only.
	/// </summary>
	public void Finished () {
		lvl.turns = Game.Manager.turn;
		lvl.remainingLife = Game.Manager.life;
		Stats.Add(lvl);
		shuffles += lvl.shuffles;
		combos += lvl.combos;
		coins += lvl.coins;
		if (Game.Manager.won) {
			lvl.won = 1;
			wins++;
			allTurns += lvl.turns;
			allLife += lvl.remainingLife;
			minMoves = Mathf.Min(minMoves, lvl.turns);
			maxMoves = Mathf.Max(maxMoves, lvl.turns);
			minLife = Mathf.Min(minLife, lvl.remainingLife);
			maxLife = Mathf.Max(maxLife, lvl.remainingLife);
		}
		if (Stats.Count < Game.Manager.benckmarkLoops) {
			NextBattle();
		} else {
			Application.LoadLevel("Results");
		}
	}
}
