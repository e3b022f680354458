using UnityEngine;

/// <summary>
/// Shop item pop-up: slides in from above the screen to show an item, confirms purchase, and slides
/// back out.
/// </summary>
public class StorePopUp : MonoBehaviour {
	#region Attributes
	public bool moving, lockMoving;
	private Vector3 initCords, gotoCords, goal;
	public SpriteRenderer frame;
	private storeItem selectedItem;
	public bool visible;
	public TextMesh label, description, amount, purchaseInfo, purchaseResult, spentText, preAmount, lockLvl;
	public Animator type;
	public GameObject upgrade, accept, offers, theLock, maxWarning;
	public Transform movableLock, warning;
	#endregion
	/// <summary>
	/// On the first store visit the pending coin-buy request is dropped so it does not open over
	/// the guide.
	/// </summary>
	public void Awake() {
			if(Game.Manager.firstStore == 0) {
			Game.Manager.showCoinBuy = false;
		}
	}
	#region Methods
	public void Upgrade() {
		//check if we have enough Coins for purchase 
		if(Game.Manager.Coins >= Game.Manager.Lvls.StorePopUpCost(selectedItem)) {
			//switch some PopUp items to show purchase info
			SwitchText(false, selectedItem);
			//set info
			purchaseInfo.text = Game.Manager.Lvls.StorePopUpPurchaseInfo(selectedItem);
			// Cost is checked again in Accept, since coins may change between the two steps.
			amount.text = Game.Manager.Lvls.StorePopUpCost(selectedItem).ToString();
			purchaseResult.text = Game.Manager.Lvls.StorePopUpPurchaseResult(selectedItem);
		} else {
			Game.Manager.Sound.Play(sfx.Invalid);
		}
	}

	public void Accept() {
		//check if we have enough Coins for purchase
		if(Game.Manager.Coins >= Game.Manager.Lvls.StorePopUpCost(selectedItem)) {
			//tell Game Manager to upgrade this!
			Game.Manager.Upgrade(selectedItem);
		}
		//after purchase exit this PopUp
		Exit();
	}

	//method to intialaize this stuff	
	public void Initialize(storeItem item) {
		//stop player inputs
		Game.Manager.canTouch = false;
		visible = true;
		warning.gameObject.SetActive(false);
		warning.localPosition = Vector3.zero;
		movableLock.localPosition = Vector3.zero;
		theLock.SetActive(false);
		maxWarning.SetActive(false);
		//get information about this item
		selectedItem = item;
		SwitchText(true, item);
		type.SetTrigger(item.ToString());
		label.text = Game.Manager.Lvls.StorePopUpLabel(item);
		description.text = Game.Manager.Lvls.StorePopUpDescription(item);
		preAmount.text = Game.Manager.Lvls.StorePopUpCost(item).ToString();

		// The Coins item shows purchase offers instead of upgrade and accept buttons.
		if(item == storeItem.Coins) {
			Game.Manager.Sound.Play(sfx.Treasure1);
			description.gameObject.SetActive(false);
			preAmount.gameObject.SetActive(false);
			offers.SetActive(true);
			accept.SetActive(false);
			upgrade.SetActive(false);
		}
		//move it to middle
		gotoCords = goal;
		moving = true;
	}

	/// <summary>
	/// showDescription true shows the item description view, false the purchase confirmation
	/// view; lock and max checks always override the upgrade button.
	/// </summary>
	void SwitchText(bool showDescription, storeItem item) {
		purchaseInfo.gameObject.SetActive(!showDescription);
		purchaseResult.gameObject.SetActive(!showDescription);
		spentText.gameObject.SetActive(!showDescription);
		amount.gameObject.SetActive(!showDescription); 
		accept.SetActive(!showDescription);
		description.gameObject.SetActive(showDescription);
		preAmount.gameObject.SetActive(showDescription);
		//lock this button
		if(Game.Manager.Lvls.IsLocked(item)) {
			upgrade.SetActive(false);
			theLock.SetActive(true);
			lockLvl.text = "lvl "+Game.Manager.Lvls.LockLvl(item);
		//max!
		} else if(Game.Manager.Lvls.IsMax(item)) {
			upgrade.SetActive(false);
			maxWarning.SetActive(true);
			preAmount.gameObject.SetActive(false);
		} else {
			upgrade.SetActive(showDescription);
		}

		offers.SetActive(false);
	}
	//method to intialaize this stuff	
	void Start () {
		Game.Manager.Store.PopUp = this;
		FixGraphicsSize();
		// A coin-buy request arriving from another scene opens the Coins pop-up; canTouch is set
		// first because ButtonPressed ignores input otherwise.
		if(Game.Manager.showCoinBuy) {
			Game.Manager.canTouch = true;
			Game.Manager.showCoinBuy = false;
			Game.Manager.Store.ButtonPressed(storeItem.Coins);
		}
	}

	/// <summary>
	/// Rest position is just above the top of the screen: half the screen plus half the scaled
	/// frame plus 100 pixels.
	/// </summary>
	public void FixGraphicsSize() {
		//get sizes
		Rect size = frame.sprite.rect;
		//put behind the top
 		transform.position = new Vector3(0, (Screen.height/2 + size.height/2 * Game.Manager.scale + 100)/Game.Manager.pixelToUnits,-2);
 		initCords = transform.position;
		goal = new Vector3(0,0,-2);
	}

	public void MoveLock() {
		Game.Manager.Sound.Play(sfx.Invalid);
		warning.gameObject.SetActive(true);
		lockMoving = true;
	}

	public void Exit() {
		visible = false;
		Game.Manager.dimm.Stop();
		// Rebuilding the store refreshes labels and locks after a purchase.
		Game.Manager.Store.Initialize();
		Game.Manager.canTouch = true;
		gotoCords = initCords;
		moving = true;
	}
	#endregion

	void FixedUpdate() {
		if (moving) {
			Move();
		}
		if(lockMoving) {
			WarningMove();
		}
	}

	void Move() {
		transform.position = Vector3.Lerp(transform.position, gotoCords, Time.fixedDeltaTime * 5);
		if(Game.Manager.V3Equal(transform.position, gotoCords)) {
			moving = false;
		}
	}

	void WarningMove() {
		// Slides the lock left and the warning right; it stops when the warning is at its target.
		movableLock.localPosition = Vector3.Lerp(movableLock.localPosition, new Vector3(-0.5f,0,0), Time.fixedDeltaTime * 3);
		warning.localPosition = Vector3.Lerp(warning.localPosition, new Vector3(0.5f,0,0), Time.fixedDeltaTime * 3);
		if(Game.Manager.V3Equal(warning.localPosition, new Vector3(0.5f,0,0))) {
			lockMoving = false;
		}
	}
}
