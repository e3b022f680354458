/*
 * Describes one achievement: its type plus a numeric goal, a target unit, or both. The four
 * constructors differ only in which of these they set, leaving the rest at their defaults.
 */
using UnityEngine;

public class MyAchievement {
	public achievement type;
	public int goal;
	public unit target;
	
	public MyAchievement (achievement _type, int _goal) {
		type = _type;
		goal = _goal;
	}
	
	public MyAchievement (achievement _type, unit _target) {
		type = _type;
		target = _target;
	}
	
	public MyAchievement (achievement _type, int _goal, unit _target) {
		type = _type;
		goal = _goal;
		target = _target;
	}
	
	public MyAchievement (achievement _type, unit _target, int _goal) {
		type = _type;
		goal = _goal;
		target = _target;
	}
}
