using UnityEngine;
using System.Collections;

public class SurrenderManager : MonoBehaviour {

	public bool rollout;
	private bool rollin;
	private Vector3 gotoCords;
	private Vector3 initCords;
	public TextMesh remaining;
	
	private void Awake(){
		// Registers itself as the active surrender pop-up; Die clears the reference.
		Game.Manager.SurrenderPop = this;
		Game.Manager.canTouch = false;
	}

	// Use this for initialization
	void Start () {
		Game.Manager.dimm.StartDimm();
		// Roll-out returns to the scene placement captured here.
		initCords = transform.position;
		gotoCords = new Vector3(0, 0, - 4);
		rollin = true;
		// The crystal count is read once here and not refreshed.
		remaining.text = "(Remaining: " + Game.Manager.Crystals.ToString() + ")";
	}
	
	void FixedUpdate(){
		if(rollin)
			RollIn();
		if(rollout)
			RollOut();	
	}
	
	public void Exit(){
		// Runs once. Touch (if the board is free) and dimming are restored at once, while the
		// dialog still rolls out for 0.5 s before it is destroyed.
		if(!rollout){
			Game.Manager.retry = false;
			Game.Manager.dimm.Stop();
			StartCoroutine(Die());
			rollin = false;
			rollout = true;
			Game.Manager.canTouch = Game.Manager.BoardFree();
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
		yield return new WaitForSeconds(0.5f);
		Game.Manager.SurrenderPop = null;
		Destroy(gameObject);
	}
	
}
