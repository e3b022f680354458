/*
 * A plain container of per-level result counters, set and read elsewhere.
 */
using UnityEngine;

public class LvlStats {

	public int turns;
	public int remainingLife;
	public int heroes;
	public int combos;
	public int shuffles;
	public int coins;
	public float time;
	public int won;

	public LvlStats() {
	}
	
}
