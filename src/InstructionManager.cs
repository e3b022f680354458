/*
 * Shows a paged guide panel for one subject. Initialize keeps only the child named after the
 * subject, collects its pages named "1", "2" and so on, and shows the first. Start places the
 * panel above the screen, and FixedUpdate lerps it down to the centre. Each tap (a touch, or a
 * mouse click on PC) hides the current page and shows the next, and passing the last page calls
 * Exit. Exit reverses the roll, reports the finished guide to Game.Manager and starts Die, which
 * runs follow-ups for the subject, restores touch and destroys the panel. Initialize must run
 * before the first tap, since TurnPage indexes Pages.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InstructionManager : MonoBehaviour {

	private int page;
	private int pages;
	private bool rollout;
	private bool rollin;
	private Vector3 gotoCords;
	private Vector3 initCords;
	private GameObject thePage;
	private Transform theMainPage;
	
	private List<GameObject> Pages;

	public SpriteRenderer frame;
	private first subject;
	public TextMesh Title;

	private void Awake(){
		Pages = new List<GameObject>();
		// Touch stays blocked while the guide is up; Die re-enables it once the guide has rolled
		// out, in a battle only when the board waits for the next move and no pop-up is over it.
		Game.Manager.canTouch = false;
	}

	public void Initialize (first what){
		subject = what;
		if(subject== first.Store && Application.loadedLevelName == "Store")
		{
			Game.Manager.Store.rulers.SetActive(false);
			Game.Manager.Store.lineLockLvl.gameObject.SetActive(false);
		}
		// Putting the chosen child on layer 8 spares it from the loop below, which destroys every
		// direct child not on layer 8.
		theMainPage = transform.FindChild(what.ToString());
		theMainPage.gameObject.layer = 8;
		foreach(Transform t in transform){
			if(t.gameObject.layer!= 8)
				Destroy(t.gameObject);
		}
		
		// Pages are looked up by consecutive names from "1", and the loop stops at the first
		// missing name; with children "1", "2" and "4", only two pages are collected.
		int i = 1;
		Transform page = theMainPage.FindChild("1");
		while(page != null)
		{
			i++;
			Pages.Add( page.gameObject);
			page.gameObject.SetActive(false);	
			page = theMainPage.FindChild(i.ToString());
		}
		Pages[0].SetActive(true);
		// TurnPage treats this child count as the last page, which matches Pages.Count when the
		// main page's children are exactly "1" to "n".
		pages  = theMainPage.childCount;
		SetTitle();

	}

	private void SetTitle(){
		string name = "Guide";
		switch(subject)
		{
			case first.Achievement: name = "Achievements"; break;
			case first.Wounded: case first.Archer:case first.Mage:case first.Medic: name = "Units"; break;
			case first.Battle: name = "First Battle"; break;
			case first.Champion: name = "Champion"; break;
			case first.EnemyAttack: name = "Attack"; break;
			case first.Map: name = "Map"; break;
			case first.Store: name = "Blacksmith"; break;
		}
		Title.text = name;
	}

	// Use this for initialization
	void Start () {
		Rect size = frame.sprite.rect;
		// The panel starts half a frame height plus 100 pixels above the top edge, converted to
		// world units; for example, a 400 pixel frame at scale 1 on a 960 pixel screen gives (480
		// + 200 + 100) / pixelToUnits.
		transform.position = new Vector3(0, ((Screen.height/2) + ((size.height/2)*Game.Manager.scale) + 100)/Game.Manager.pixelToUnits, -2);
		initCords = transform.position;
		gotoCords = new Vector3(0, 0, - 4);
		rollin = true;
	}
	
	void FixedUpdate(){
		if(rollin)
			RollIn();
		if(rollout)
			RollOut();

	}


	public void TurnPage(){
		// Taps are ignored once the panel is rolling out, so extra taps can neither advance a page
		// nor call Exit a second time.
		if(!rollout){
			Pages[page].SetActive(false);
			page ++;
			if(page < pages)
			{
				Pages[page].SetActive(true);
			}
			else{
				Exit();
			}
		}
	}



	public void Exit(){
		rollin = false;
		rollout = true;
		StartCoroutine(Die());
		Game.Manager.NextGuide(subject);
		if(subject == first.Store && Application.loadedLevelName == "Store")
		{
			Game.Manager.Store.Initialize();
		}
	}

	private void RollIn(){
		transform.position = Vector3.Lerp(transform.position, gotoCords, Time.fixedDeltaTime * Game.Manager.speed);
		if(Game.Manager.V3Equal(transform.position, gotoCords)){
			rollin = false;
		}
	}
	
	private void RollOut(){
		transform.position = Vector3.Lerp(transform.position, initCords, Time.fixedDeltaTime * Game.Manager.speed);
	}

	public IEnumerator Die(){
		yield return new WaitForSeconds(0.2f);
		if(subject == first.Map && Game.Manager.firstBattle == 0)
			Game.Manager.PrepairLoadLevel(1);
		if(subject == first.Achievement && Application.loadedLevelName == "Game"){
				Game.Manager.PopUp.LevelEnd();
		}

		yield return new WaitForSeconds(0.5f);
		Game.Manager.canTouch = Application.loadedLevelName != "Game" || Game.Manager.BoardFree();
		
		Destroy(gameObject);
	}

	// Update is called once per frame
	void Update () {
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
		TurnPage();
	}
}
