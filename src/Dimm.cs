/*
 * A full-screen dimming overlay that registers itself with Game.Manager and fades through its
 * animator's Dimm flag.
 */
using UnityEngine;

public class Dimm : MonoBehaviour {
	public SpriteRenderer sprite;
	public Animator anim;

	void Awake () {
		// This covers the screen with a 20-pixel margin.
		transform.localScale = new Vector3((Screen.width+20)/4f,(Screen.height+20)/4f);
		sprite.enabled=true;
		Game.Manager.dimm = this;
	}
	
	public void StartDimm () {
		anim.SetBool("Dimm",true);
	}

	public void Stop () {
		anim.SetBool("Dimm",false);
	}

	public void DimmDone () {
	
	}

	public void Vanished () {
	
	}
}
