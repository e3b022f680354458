/*
 * Drives the scrolling level map. On wake it registers itself with Game.Manager, scales the map to
 * the screen height and works out the horizontal scroll limits. On start it spawns a level marker
 * at each waypoint and acts on the one-shot flags that Game.Manager has left pending. Touch or
 * mouse drags set a target x through MoveCheck, and FixedUpdate lerps toward that target while
 * moving is true. When the map nears either limit, the target is pulled back inside by offset.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MapManager : MonoBehaviour {
	#region Attributes
	private GameObject lvlPrefab;
	public List<Transform> theLvls;
	public float scale;
	/// <summary>
	/// Both limits are set in FixGraphicsSize. rightBound is the map's starting x, and leftBound is
	/// further left by the scaled background width less one screen width.
	/// </summary>
	private float leftBound;
	private float rightBound;
	/// <summary>
	/// This is the margin kept between the resting map and either bound.
	/// </summary>
	private float offset = 0.4f;
	private bool moving;
	/// <summary>
	/// This is the target that Move lerps toward. MoveCheck and CenterMapTo both overwrite it.
	/// </summary>
	private Vector3 gotoCords;
	private Vector2 screenPoint;
	/// <summary>
	/// touchStart is the screen x in pixels when the press began, and meWasAt is the map's x at
	/// that moment. A drag is measured from both.
	/// </summary>
	private float touchStart;
	private float meWasAt;
	public TextMesh coins, crystals, crystalCounter;
	public Transform coinFrame, crystalBar, crystalTimer;
	public CrystalPopUp crystalPopUp;
	public GameObject mapDoor;
	#endregion

	//method to intialaize this stuff	
	void Awake () {
		Game.Manager.Map = this;
		FixGraphicsSize();
		lvlPrefab = (GameObject)Resources.Load("Prefabs/Lvl");
	}
	
	void Start() {
		// The counter is incremented before Initialize, so markers are numbered from 1. This
		// matches the targetLvl - 1 index in CenterMapTo.
		int i = 0; 
		foreach (Transform a in theLvls) {
			i ++;
			Lvl newLvl = ((GameObject)Instantiate(lvlPrefab, a.transform.position, Quaternion.identity)).GetComponent<Lvl>();
			newLvl.transform.parent = transform;
			// Each waypoint needs a child named "Trail". Without it, FindChild returns null and
			// reading gameObject throws.
			newLvl.trail = a.FindChild("Trail").gameObject;
			newLvl.Initialize(i);
		}
		Game.Manager.Sound.Play(sfx.DeepImpact);
		Game.Manager.Sound.MapMusic();
		Game.Manager.canTouch = true;
		UpdateUI();
		if (Game.Manager.Level > 20) {
			mapDoor.SetActive(true);
		}
		if(Game.Manager.showEndScene) {
			Game.Manager.showEndScene = false;
			Game.Manager.GotoEndScene();
		} 
		if(Game.Manager.CrystalTimer != null && Game.Manager.CrystalTimer.running) {
			ShowCrystalCounter();
		}
		if(Game.Manager.showCrystalBuy) {
			Game.Manager.showCrystalBuy = false;
			ShowCrystalPopUp();
		}
		// Input is turned off before the screen dims and the refill popup slides in under
		// Graphics.
		if (Game.Manager.showWelcomePopUp) {
			Game.Manager.canTouch = false;
			Game.Manager.showWelcomePopUp = false;
			Game.Manager.dimm.StartDimm();
			Transform crystalPopUp = ((GameObject)Instantiate(Game.Manager.crystalRefilled)).transform;
			crystalPopUp.parent = GameObject.Find("Graphics").transform;
			crystalPopUp.GetComponent<CrystalPopUp>().moving = true;
		}
		if(Game.Manager.haveToBrag) {
			Game.Manager.haveToBrag = false;
			Game.Manager.FBHandler.Brag();
		}
		Game.Manager.Ads.ShowBanner();
		if(Game.Manager.unlockedUnit) {
			Game.Manager.unlockedUnit = false;
			ShowScroll(Game.Manager.unlockedType);
		}
		if(Game.Manager.firstMap == 0) {
			Game.Manager.Guide(first.Map);
		}
	}

	public void UpdateUI () {
		// The coin frame shifts right as the count gains digits: 50 gives -0.5, 500 gives -0.35
		// and 5000 gives -0.15. At 10000 or more the position is left unchanged.
		if(Game.Manager.Coins < 100) {
			coinFrame.localPosition = new Vector3(-0.5f,0,0);
		} else if(Game.Manager.Coins < 1000) {
			coinFrame.localPosition = new Vector3(-0.35f,0,0);
		} else if(Game.Manager.Coins < 10000) {
			coinFrame.localPosition = new Vector3(-0.15f,0,0);
		}
		coins.text = Game.Manager.Coins.ToString();
		crystals.text = Game.Manager.Crystals.ToString()+"x";
		if(Game.Manager.CrystalTimer != null) {
			Game.Manager.CrystalTimer.UpdateUI();
		}
		if(Game.Manager.Crystals == Game.Manager.CrystalsMax) {
			HideCrystalCounter();
		}
	}

	public void CenterMapTo (int targetLvl) {
		// The target x is the map's x minus the waypoint's world x. For example, with the map at
		// -2 and the waypoint at 3, the target is -5, so a waypoint that moves with the map ends
		// at x 0. The y and z of the target are set to 0.
		gotoCords = new Vector3 (transform.position.x - theLvls[targetLvl - 1].position.x, 0, 0);
		// Movement starts if the map is not resting within 0.1 of either rest point. It also
		// starts when the map rests at the right point and the target lies left, or rests at the
		// left point and the target lies right. In every other case gotoCords is still
		// overwritten, but moving stays unchanged.
		if(Mathf.Abs(transform.position.x - (rightBound - offset)) > 0.1f && Mathf.Abs(transform.position.x - (leftBound + offset)) > 0.1f ||
			Mathf.Abs(transform.position.x - (rightBound - offset)) <= 0.1f && gotoCords.x - transform.position.x < 0 ||
			Mathf.Abs(transform.position.x - (leftBound + offset)) <= 0.1f && gotoCords.x - transform.position.x > 0 ) {
			moving = true;
		}
		
	}

	public void ShowScroll(unit that) {
		Scroll scroll = ((GameObject)Instantiate(Game.Manager.scrollPrefab)).GetComponent<Scroll>();
		scroll.transform.parent = GameObject.Find("Graphics").transform;
		scroll.transform.localScale = new Vector3(0.8f,0.8f,1);
		scroll.unlocked = that;
	}
	#region Controll
	// Update is called once per frame
	void Update () {
	    // The first touch's start position is recorded at Began. Each Moved phase then passes the
	    // total pixel distance from that start.
	    if (Input.touchCount >= 1 && Input.GetTouch(0).phase == TouchPhase.Began) {
			touchStart = Input.GetTouch(0).position.x;
			meWasAt = transform.position.x;
		}
		if (Input.touchCount >= 1 && Input.GetTouch(0).phase == TouchPhase.Moved) { 
			MoveCheck(Input.GetTouch(0).position.x - touchStart);
		}
	}

	void FixedUpdate () {
		if(moving) {
			Move();
		}
	}

    /// <summary>
    /// The mouse path only runs when Game.Manager.pc is set.
    /// </summary>
    void OnMouseDown() {
		if(Game.Manager.pc) {
			touchStart = Input.mousePosition.x;
			meWasAt = transform.position.x;
		}
    }
 
    void OnMouseDrag()    {
		if(Game.Manager.pc) {
        	MoveCheck(Input.mousePosition.x - touchStart);
		}   
    }

	void MoveCheck(float moveVector) {
		if(Game.Manager.canTouch) {
			// The pixel drag is converted to world units. For example, with meWasAt -1, a drag of
			// -200 px and pixelToUnits 100, wish is -3.
			float wish = meWasAt + (moveVector / Game.Manager.pixelToUnits);
			if( wish <= rightBound && wish >= leftBound) {
				gotoCords = new Vector3(wish, transform.position.y);
				moving = true;
			} else {
				// Outside the bounds, the target is clamped to the bound in the drag direction.
				// This branch does not set moving, so the clamp only takes effect while a move is
				// already running.
				if(moveVector < 0) {
					gotoCords = new Vector3(leftBound, transform.position.y);
				}
				else {
					gotoCords = new Vector3(rightBound, transform.position.y);
				}
			}
		}
	}

	void Move() {
		// Each fixed step covers a share of the remaining distance. With a 0.02 s fixed step that
		// share is 14%.
		transform.position = Vector3.Lerp(transform.position, gotoCords, Time.fixedDeltaTime*7);
		if(Game.Manager.V3Equal(transform.position, gotoCords)) {
			moving = false;
		} else if(transform.position.x > rightBound - offset/2) {
			gotoCords = new Vector3(rightBound - offset, transform.position.y);
		} else if(transform.position.x < leftBound + offset/2) {
			gotoCords = new Vector3(leftBound + offset, transform.position.y);
		}
	}
	#endregion

	public void FixGraphicsSize () {
		GameObject graphBackgrnd = GameObject.Find("Map/Background");
		Rect size = graphBackgrnd.GetComponent<SpriteRenderer>().sprite.rect;
		// This scale makes the background sprite's height match customScreenHeight.
		scale = Game.Manager.customScreenHeight / size.height;
		transform.localScale = new Vector3(scale,scale,1);
		transform.position = Vector3.zero;
		// The map is moved left by half the screen width in world units, and that x becomes
		// rightBound.
		transform.position -= new Vector3(Screen.width/2/Game.Manager.pixelToUnits, 0);
		rightBound = transform.position.x;
		// For example, with a 4000 px background, scale 0.5, pixelToUnits 100 and a 1000 px
		// screen, rightBound is -5 and leftBound is -5 - 20 + 10 = -15.
		leftBound = transform.position.x - size.width/Game.Manager.pixelToUnits*scale + Screen.width/Game.Manager.pixelToUnits;
		transform.position = new Vector3(rightBound - offset, transform.position.y, transform.position.z);
		
		
		graphBackgrnd = GameObject.Find("Graphics/DownLeft");
		// Corner anchors are placed by ScreenToWorldPoint at depth 9. The bottom ones are raised
		// by bottomOffset.
		graphBackgrnd.transform.position =  Camera.main.ScreenToWorldPoint(new Vector3(0,Game.Manager.bottomOffset,9));
		graphBackgrnd = GameObject.Find("Graphics/DownRight");
		graphBackgrnd.transform.position =  Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Game.Manager.bottomOffset,9));
		graphBackgrnd = GameObject.Find("Graphics/UpRight");
		graphBackgrnd.transform.position =  Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,9));
		graphBackgrnd = GameObject.Find("Map/TopLeft");
		graphBackgrnd.transform.position =  Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,9));
	}
	
	#region Displays
	public void ShowCrystalPopUp() {
		if(Game.Manager.canTouch) {
			Game.Manager.dimm.StartDimm();
			Game.Manager.PopUp.Exit();
			crystalPopUp.Initialize();
		}
	}

	public void ShowCrystalCounter() {
		crystalTimer.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2f,Game.Manager.bottomOffset,9));
	}
	
	public void HideCrystalCounter() {
		// Hiding moves the counter to a point 100 px below the screen instead of deactivating it.
		crystalTimer.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/2f,-100,9));
	}
	#endregion

	public void BragAwardCoins() {
		// One coin is spawned at the origin per bragAward, and all are collected after one second.
		for (int i = 0; i < Game.Manager.Lvls.bragAward; i++) {
			Game.Manager.NewCoin(Vector3.zero, false);
		}
		StartCoroutine(CoinCollectDelay());
	}

	public IEnumerator CoinCollectDelay() {
		yield return new WaitForSeconds(1.0f);
		Game.Manager.CollectCoins();
	}
}
