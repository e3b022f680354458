/*
 * A full-screen reveal for an unlocked unit. Awake blocks touch and sizes the collider to cover
 * the whole screen, so any tap hits it. The first tap unfolds it with a sound, and the next one
 * starts the Exit animation; later taps are ignored. Die restores touch and destroys the object.
 */
using UnityEngine;

public class Scroll : MonoBehaviour {

	public Animator iconAnim;
	public Animator anim;
	public unit unlocked;
	private bool opened;
	private bool exiting;

	void Awake () {
		Game.Manager.canTouch = false;
		// Screen pixels divided by pixels-per-unit times scale give the collider size in world
		// units.
		GetComponent<BoxCollider2D>().size = new Vector2(Screen.width/(Game.Manager.pixelToUnits*Game.Manager.scale), Screen.height/(Game.Manager.pixelToUnits*Game.Manager.scale));
	}

	void Start () {
		iconAnim.SetTrigger(unlocked.ToString());
	}

	private void Unfold(){
		Game.Manager.Sound.Play(sfx.Achievement);
		opened = true;
		anim.enabled = true;
	}

	private void Exit(){
		exiting = true;
		anim.SetTrigger("Exit");
	}

	void Update(){
		if(Input.touchCount >= 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				if(collider2D == Physics2D.OverlapPoint(new Vector2(pos.x, pos.y))){
					TapAction();
				}
			}
		}
	}
	
	public void OnMouseDown(){
		if(Game.Manager.pc)
			TapAction();
	}
	
	private void TapAction(){
		if(!opened)
			Unfold();
		else if(!exiting)
			Exit();
	}

	public void Die(){
		Game.Manager.canTouch = true;
		Destroy(gameObject);
	}

}
