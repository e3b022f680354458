/*
 * An instruction list panel that rolls down to the centre when created and rolls back up before
 * destroying itself. Awake registers it and blocks touch, Start hides each entry whose matching
 * counter in Game.Manager is 0, and Exit restores touch and starts a half-second timer, after
 * which the reference is cleared and the object destroyed.
 */
using UnityEngine;
using System.Collections;

public class InstructionListPopUp : MonoBehaviour {

	public GameObject Battle;
	public GameObject Champion;
	public GameObject EnemyAttack;
	public GameObject Wounded;
	public GameObject Map;
	public GameObject Store;
	public GameObject Archer;
	public GameObject Mage;
	public GameObject Medic;
	public GameObject Achievements;
	private bool rollout;
	private bool rollin;
	private Vector3 gotoCords;
	private Vector3 initCords;
	public SpriteRenderer frame;

	void Awake () {
		Game.Manager.InstructionListPop = this;
		Game.Manager.canTouch=false;
	}
	
	void Start () {
		Rect size = frame.sprite.rect;
		// With a 960-pixel screen, a 400-pixel frame at scale 1 and 100 pixels per unit, the panel
		// starts at y = (480 + 200 + 100) / 100 = 7.8.
		transform.position = new Vector3(0,(Screen.height/2+size.height/2*Game.Manager.scale+100)/Game.Manager.pixelToUnits,-2);
		initCords = transform.position;
		gotoCords=new Vector3(0,0,-4);
		if (Game.Manager.firstAchievement == 0) Achievements.SetActive(false);
		if (Game.Manager.firstArcher == 0) Archer.SetActive(false);
		if (Game.Manager.firstBattle == 0) Battle.SetActive(false);
		if (Game.Manager.firstChampion == 0) Champion.SetActive(false);
		if (Game.Manager.firstEnemyAttack == 0) EnemyAttack.SetActive(false);
		if (Game.Manager.firstMage == 0) Mage.SetActive(false);
		if (Game.Manager.firstMap == 0) Map.SetActive(false);
		if (Game.Manager.firstMedic == 0) Medic.SetActive(false);
		if (Game.Manager.firstStore == 0) Store.SetActive(false);
		if (Game.Manager.firstWounded == 0) Wounded.SetActive(false);
		rollin=true;
	}

	void FixedUpdate () {
		if (rollin) RollIn ();
		if (rollout) RollOut ();
	}

	public void Exit () {
		// The rollout flag makes repeat calls do nothing, so Die starts only once.
		if (!rollout) {
			Game.Manager.canTouch=true;
			rollin=false;
			rollout=true;
			StartCoroutine(Die());
		}
	}

	public IEnumerator Die () {
		yield return new WaitForSeconds(0.5f);
		Game.Manager.InstructionListPop=null;
		Destroy (gameObject);
	}

	private void RollIn () {
		transform.position = Vector3.Lerp (transform.position, gotoCords, Time.fixedDeltaTime*Game.Manager.speed);
		if (Game.Manager.V3Equal (transform.position,gotoCords)) rollin=false;
	}
	
	private void RollOut () {
		// RollOut never stops on its own, and Die destroys the panel after 0.5 seconds.
		transform.position = Vector3.Lerp (transform.position, initCords, Time.fixedDeltaTime*Game.Manager.speed);
	}
}
