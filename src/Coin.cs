/*
 * Moves one coin from spawn to a scene's coin counter: Spawn registers it in CoinList and launches
 * it, FixedUpdate runs at most one phase per step (toss, then drag, then moving), and
 * DelayCoinReturn starts the flight after a short random pause. On arrival the coin plays its
 * sound, leaves CoinList, reports CoinArrived and destroys itself.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {

	private Vector3 initCords;
	public Vector3 target;
	public bool toss;
	public bool moving;
	public bool drag;
	
	void Start () {
		transform.parent = GameObject.Find("Graphics").transform;
		transform.localScale = Vector3.one;
	}
	
	void FixedUpdate () {
		if (toss) {
			Toss();
		} else if (drag) Drag (); else if (moving) Move ();
	}
	
	private void Toss () {
		// The toss ends once the coin falls just below its spawn height, and going kinematic
		// freezes it there.
		if (transform.position.y<initCords.y-0.01f) {
			rigidbody2D.isKinematic=true;
			toss=false;
		}
	}
	
	private void Move () {
		transform.position = 	Vector3.MoveTowards (transform.position, target, Time.fixedDeltaTime*Game.Manager.speed*2f);
		
		if (Game.Manager.V3Equal (transform.position,target) ) {
			Game.Manager.Sound.Play(sfx.Coin);
			moving=false;
			Game.Manager.CoinList.Remove(this);
			Game.Manager.CoinArrived();
			Destroy (gameObject);
		}
	}
	
	private void Drag () {
		if (rigidbody2D.velocity.magnitude<=0.1f) drag=false;
	}
	
	public void Spawn ( Vector3 spawnCords, bool withToss ) {
		Game.Manager.CoinList.Add(this);
		initCords=spawnCords;
		// The target depends on the scene name, and in any other scene target keeps its previous
		// value.
		if (Application.loadedLevelName == "Game") target = Game.Manager.UI.coin.position;
			else if (Application.loadedLevelName == "Map") target = Game.Manager.Map.coins.transform.position;
			else if (Application.loadedLevelName == "Store") target = Game.Manager.Store.myCoins.transform.position;
		if (withToss) {
			float forceX;
			// With CoinRate 1 the coin goes straight up; otherwise the sideways spread grows with
			// it, so CoinRate 3 gives a force between -60 and 60.
			if (Game.Manager.CoinRate == 1) forceX = 0; else forceX=Random.Range(-20*Game.Manager.CoinRate,20*Game.Manager.CoinRate);
			rigidbody2D.AddForce(new Vector2(forceX,200));
			toss=true;
		} else  {
			rigidbody2D.gravityScale=0;
			rigidbody2D.AddForce(new Vector2(Random.Range(-200,200),Random.Range(-200,200)));
			rigidbody2D.drag=Random.Range(2f,5f);
		}
	}
	
	public IEnumerator DelayCoinReturn () {
		yield return new WaitForSeconds(Random.Range(0f,0.3f));
		moving=true;
	}
}
