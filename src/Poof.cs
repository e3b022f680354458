/*
 * Small public hooks: destroy this object, check achievements unless they are already being shown,
 * and enable the crystal's animator.
 */
using UnityEngine;

public class Poof : MonoBehaviour {

	public void Die () {
		Destroy(gameObject);
	}

	public void Badges () {
		if(!Game.Manager.PopUp.showingAchievements)
			Game.Manager.PopUp.CheckForAchievements();
	}

	public void CrystalExplode () {
		Game.Manager.PopUp.crystal.GetComponent<Animator>().enabled = true;
	}
}
