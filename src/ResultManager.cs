/*
 * Fills a results screen when the object wakes. It copies the game settings from Game.Manager into
 * text labels and reveals the sprites of the allowed units and enemies. It then writes the
 * benchmark totals and turns touch input back on.
 */
using UnityEngine;

public class ResultManager : MonoBehaviour {

	private GameObject graphic;
	private Rect graphicSize;
	public float scale;
	public TextMesh width, height, enemyHeight, attackEvery, heroChance, life, enemyLife, minLife, avgLife, maxLife, wins, minMoves, avgMoves, maxMoves, shuffles, combos, coins;
	public float speed = 5f;
	
	void Awake() {
		width.text = Game.Manager.width.ToString();
		height.text = Game.Manager.myHeight.ToString();
		enemyHeight.text = Game.Manager.enemyHeight.ToString();
		attackEvery.text = Game.Manager.enemyWaitTurns.ToString();
		heroChance.text = Game.Manager.heroChance.ToString() + "%";
		life.text = Game.Manager.baseLife.ToString();
		enemyLife.text = Game.Manager.enemyLife.ToString();

		ShowUnits();


		BenchmarkManager b = Game.Manager.Benchmark;
		int allGames = b.Stats.Count;
		wins.text = b.wins.ToString() + "/" + allGames.ToString();
		// With no wins, these six labels keep their scene text. The averages divide by wins, so
		// they cover won games only.
		if (b.wins != 0) {
			minMoves.text = b.minMoves.ToString();
			avgMoves.text = (b.allTurns / b.wins).ToString();
			maxMoves.text = b.maxMoves.ToString();
			minLife.text = b.minLife.ToString();
			avgLife.text = (b.allLife / b.wins).ToString();
			maxLife.text = b.maxLife.ToString();
		}

		// Shuffles, combos and coins are averaged over every recorded game, won or lost.
		shuffles.text = (b.shuffles / allGames).ToString();
		combos.text = (b.combos / allGames).ToString();
		coins.text = (b.coins / allGames).ToString();


		Game.Manager.canTouch = true;
	}
	void ShowUnits() {
		foreach (unit v in Game.Manager.unitRestriction) {
			// Each sprite must sit under "Units" and be named exactly as the unit's ToString text.
			SpriteRenderer s = GameObject.Find("Units/" + v.ToString()).GetComponent<SpriteRenderer>();
			s.enabled = true;
		}
		// Enemy sprites use the same lookup under "Enemies".
		foreach (unit v in Game.Manager.enemyRestriction) {
			SpriteRenderer s = GameObject.Find("Enemies/" + v.ToString()).GetComponent<SpriteRenderer>();
			s.enabled = true;
		}
	}
}
