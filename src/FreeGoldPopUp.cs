/*
 * A store panel that lists free-gold rewards and registers as Store.FreeGold. Start fills in the
 * award amounts and marks the like and share tasks done when their PlayerPrefs keys exist. Pop
 * toggles the panel between a point below the screen and one 530 pixels higher, blocking touch and
 * hiding three store labels while it is up.
 */
using UnityEngine;

public class FreeGoldPopUp : MonoBehaviour {
	
	public SpriteRenderer likeCheck;
	public SpriteRenderer shareCheck;
	public SpriteRenderer bragCheck;
	public TextMesh likeAward;
	public TextMesh shareAward;
	public TextMesh bragAward;
	public TextMesh bragActive;
	public Collider2D likeCol;
	public Collider2D shareCol;
	public SpriteRenderer frame;
	public bool up;
	private Vector3 gotoCords;
	private Vector3 initCords;
	private Vector3 goalCords;
	private bool moving;
	
	void Start () {
		Game.Manager.Store.FreeGold = this;
		likeAward.text = Game.Manager.Lvls.likeAward.ToString();
		shareAward.text = Game.Manager.Lvls.shareAward.ToString();
		bragAward.text = Game.Manager.Lvls.bragAward.ToString();
		// Only the presence of each key is checked, not its value.
		if (PlayerPrefs.HasKey("FBLike")) DisableLike ();
		if (PlayerPrefs.HasKey("FBShare")) DisableShare ();
		if (Game.Manager.brag) EnableBrag ();
		FixGraphicsSize ();
	}

	public void DisableLike () {
		likeCheck.color = new Color32(0,180,30,255);
		// Disabling the collider stops the task from being tapped again.
		likeCol.enabled=false;
	}

	public void DisableShare () {
		shareCheck.color = new Color32(0,180,30,255);
		shareCol.enabled=false;
	}

	public void EnableBrag () {
		bragActive.text = "Active";
		bragActive.color = new Color32(100,150,0,255);
		bragCheck.enabled = true;
	}

	public void DisableBrag () {
		bragActive.text = "Inactive";
		bragActive.color = Color.black;
		bragCheck.enabled = false;
	}

	public void FixGraphicsSize () {
		// The panel starts at the bottom edge of the custom screen height, so 960 pixels at 100
		// pixels per unit gives y = -4.8.
		transform.position = new Vector3(0,-Game.Manager.customScreenHeight/2f / Game.Manager.pixelToUnits);
		initCords = transform.position;
		// The goal comes from moving the object 530 pixels up in local space and reading its world
		// position; the object is then put back at the start.
		transform.localPosition += new Vector3(0,530f/Game.Manager.pixelToUnits);
		goalCords=transform.position;
		transform.position = initCords;
	}

	public void Pop () {
		if (!up) {
			// Opening closes the store's other pop-up first.
			Game.Manager.Store.PopUp.Exit();
			Game.Manager.canTouch = false;
			gotoCords=goalCords;
			moving=true;
			Game.Manager.Store.heroChance.gameObject.SetActive(false);
			Game.Manager.Store.crystalsMax.gameObject.SetActive(false);
			Game.Manager.Store.heroLockLvl.gameObject.SetActive(false);
			up=true;
		} else {
			Game.Manager.canTouch=true;
			gotoCords=initCords;
			moving=true;
			Game.Manager.Store.heroChance.gameObject.SetActive(true);
			Game.Manager.Store.crystalsMax.gameObject.SetActive(true);
			Game.Manager.Store.heroLockLvl.gameObject.SetActive(true);
			up=false;
		}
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
}
