/*
 * A crystal purchase panel that slides from above the screen to the centre and back.
 * FixGraphicsSize sets both end points, Initialize slides it in and blocks touch, and Exit slides
 * it out, stops the dimmer and restores touch; a tap on its collider, or a mouse click when
 * Game.Manager.pc is set, calls Exit.
 */
using UnityEngine;

public class CrystalPopUp : MonoBehaviour {
	public bool moving;
	private Vector3 initCords;
	private Vector3 gotoCords;
	private Vector3 goal;
	public SpriteRenderer frame;
	public TextMesh cost;
	public bool vissible;
	public int amount = 1;

	public void Accept () {
		// A failed purchase leaves the panel open and only plays the invalid sound.
		if (Game.Manager.Coins>=Game.Manager.crystalCost) {
			Game.Manager.CrystalPurchase(1);
			Exit();
		} else {
			Game.Manager.Sound.Play(sfx.Invalid);
		}
	}

	public void Initialize () {
		vissible=true;
		Game.Manager.canTouch=false;
		// goal is assigned only in FixGraphicsSize, which Start calls, so that must run before
		// this.
		gotoCords=goal;
		moving=true;
	}
	
	void Start () {
		if (cost != null) cost.text = Game.Manager.crystalCost.ToString();
		FixGraphicsSize();
	}

	public void FixGraphicsSize () {
		transform.localScale = Vector3.one;
		Rect size = frame.sprite.rect;
		// Places the panel half a screen plus half the scaled frame height plus 100 pixels above
		// centre, so it starts fully off screen.
		transform.position = new Vector3(0,(Screen.height/2+size.height/2*Game.Manager.scale+100)/Game.Manager.pixelToUnits,-2);
		initCords = transform.position;
		goal=new Vector3(0,0,-2);
	}
	
	void FixedUpdate () {
		if (moving) Move ();
	}

	private void Move () {
		transform.position = Vector3.Lerp (transform.position, gotoCords, Time.fixedDeltaTime*5f);
		if (Game.Manager.V3Equal (transform.position,gotoCords) ) {
			moving=false;
		}
	}

	public void Exit () {
		vissible=false;
		Game.Manager.dimm.Stop();
		gotoCords=initCords;
		moving=true;
		Game.Manager.canTouch=true;
	}

	void Update () {
		if (collider2D!= null && Input.touchCount>=1) {
			if (Input.GetTouch(0).phase == TouchPhase.Began) {
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				if (collider2D == Physics2D.OverlapPoint (new Vector2(pos.x,pos.y))) TapAction ();
			}
		}
	}

	public void OnMouseDown () {
		if (Game.Manager.pc) TapAction ();
	}

	void TapAction () {
       Exit();
	}
}
