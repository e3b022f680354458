using UnityEngine;

/// <summary>
/// The battle's displays: the enemy's life and tab, the player's bar with life and the moves
/// left before the enemy attacks, the score and where coins fly to.
/// </summary>
public class UIManager : MonoBehaviour {
	public Transform enemyTab, enemyHeart, myBar, coin;
	public TextMesh enemyLife, score, heart, turns;
	public Animator bar;

	void Awake () {
		Game.Manager.UI = this;
	}

	public void UpdateAILife () {
		enemyLife.text = Mathf.Max(Game.Manager.AI.tempLife, 0).ToString();
	}

	public void UpdateLife () {
		heart.text = Mathf.Max(Game.Manager.tempLife, 0).ToString();
	}

	/// <summary>
	/// A gain pops up above the score.
	/// </summary>
	public void UpdateScore (int gained) {
		score.text = Game.Manager.score.ToString();
		if (gained > 0 && !Game.Manager.benchmark) {
			GameObject pop = (GameObject)Instantiate(Resources.Load("Prefabs/ScorePop"));
			pop.GetComponent<TextMesh>().text = "+" + gained;
		}
	}

	public void UpdateTurn () {
		turns.text = Game.Manager.AI.waitTurns.ToString();
	}

	public void EnemyAttack () {
		turns.text = "!";
		enemyTab.GetComponent<Animator>().SetTrigger("Attack");
		if (Game.Manager.firstEnemyAttack == 0) {
			Game.Manager.Guide(first.EnemyAttack);
		}
	}
}
