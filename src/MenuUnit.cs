/*
 * A unit icon on the benchmark menu that can be switched on and off. Selecting it adds its type to
 * the menu's player or enemy list, deselecting removes it, and the animator switches between the
 * Selected trigger and the type's own trigger.
 */
using UnityEngine;

public class MenuUnit : MonoBehaviour {
	
	public Animator anim;
	private bool _selected = false;
	public bool selected {
		get {
			return _selected;
		}
		set {
			// Selected runs before the field changes, so the lists are updated on every
			// assignment, even one that repeats the current value.
			Selected(value);
			_selected = value;
		}
	}
	public unit type;
	public bool enemy;
	
	public BenchMarkMenuManager Menu;
	
	void Start () {
		anim = GetComponent<Animator>();
		anim.SetTrigger (type.ToString());
		if (enemy){
			if (Game.Manager.enemyRestriction.Contains(type)){
				selected = true;
			}
		} else {
			if (Game.Manager.unitRestriction.Contains(type)){
				selected = true;
			}
		}
	}
	
	void Update () {
		if (Input.touchCount >= 1){
		  	// Touch began, cache the location
			if (Input.GetTouch(0).phase == TouchPhase.Began){
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position); 
				if (collider2D == Physics2D.OverlapPoint (new Vector2(pos.x, pos.y))){
					selected = !selected;
				}
			}
		}
	}
	
	public void OnMouseDown () {
	    if (Game.Manager.pc){
			selected = !selected;		
		}
    }
	
	void Selected(bool yes){
		if (yes){
			anim.SetTrigger ("Selected");
			if (enemy){
				Menu.enemyUnits.Add(type);
			} else {
				Menu.menuUnits.Add(type);
			}
		} else {
			anim.SetTrigger (type.ToString());
			if (enemy){
				Menu.enemyUnits.Remove(type);
			} else {
				Menu.menuUnits.Remove(type);
			}
		}
	}
}
