using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The achievement list: one badge per achievement type, shown once the type is done on every
/// level that offers it.
/// </summary>
public class AchievementProgress : MonoBehaviour {
	public List<Animator> badges;
	private bool couldTouch;

	void Awake () {
		Game.Manager.AchievementProgress = this;
		couldTouch = Game.Manager.canTouch;
		Game.Manager.canTouch = false;
	}

	void Start () {
		foreach (achievement type in System.Enum.GetValues(typeof(achievement))) {
			badges[(int)type].SetTrigger(Game.Manager.Lvls.CheckGlobalAchievement(type) ? type.ToString() : "None");
		}
	}

	public void Clicked () {
		Game.Manager.AchievementProgress = null;
		// In a battle the board opens only if it is free.
		Game.Manager.canTouch = Application.loadedLevelName != "Game" ? couldTouch : Game.Manager.BoardFree();
		Destroy(gameObject);
	}
}
