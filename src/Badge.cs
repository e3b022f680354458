using UnityEngine;

/// <summary>
/// A won achievement's badge: after its animation it flies to its slot on the level pop-up, then
/// the pop-up shows the next one.
/// </summary>
public class Badge : MonoBehaviour {
	public int index;
	public SpriteRenderer sprite;
	public SpriteRenderer achievementSprite;
	public Animator achievementAnim;
	public Animator badgeAnim;
	public Vector3 gotoCords;
	public bool moving;

	void FixedUpdate () {
		if (moving) {
			transform.position = Vector3.MoveTowards(transform.position, gotoCords, Time.fixedDeltaTime * Game.Manager.speed);
			if (Game.Manager.V3Equal(transform.position, gotoCords)) {
				moving = false;
				Game.Manager.Sound.Play(index == 0 ? sfx.Badge1 : index == 1 ? sfx.Badge2 : sfx.Bagde3);
				Game.Manager.PopUp.ShowTheAchievement();
			}
		}
	}
}
