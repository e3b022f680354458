/*
 * Handles a magnet-and-bomb pair. Tapping the object named "Magnet" triggers its FetchBomb
 * animation. Tapping "Bomb" while it is kinematic drops it under physics, and its Boom animation
 * plays two seconds later. Poof puts the bomb back at its starting position, restores the magnet
 * collider and animator, and calls Game.Manager.ResetGame.
 */
using UnityEngine;
using System.Collections;

public class Magnet : MonoBehaviour {

	public Magnet magnet;
	public Magnet bomb;
	public Animator anim;
	/// <summary>
	/// Captured in Awake so that Poof can return the bomb to this spot.
	/// </summary>
	private Vector3 init;
	// Use this for initialization
	void Awake () {
		init = transform.position;
	}

	/// <summary>
	/// The touch path mirrors OnMouseDown, which handles the same taps only when Game.Manager.pc is
	/// set.
	/// </summary>
	void Update(){
		if(Input.touchCount >= 1)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				if(collider2D == Physics2D.OverlapPoint(new Vector2(pos.x, pos.y))){
					Game.Manager.Sound.Play(sfx.Click);
					if(name == "Magnet"){
						anim.SetTrigger("FetchBomb");
					}else if(name == "Bomb" && rigidbody2D.isKinematic){
						// Disabling the magnet's collider and making the bomb non-kinematic lets
						// it drop under physics, once until Poof. Boom fires 2 seconds later.
						magnet.collider2D.enabled = false;
						rigidbody2D.isKinematic = false;
						anim.enabled = false;
						StartCoroutine(Boom());
					}
				}
			}
		}
	}
	
	void OnMouseDown(){
		if(Game.Manager.pc){
			Game.Manager.Sound.Play(sfx.Click);
			if(name == "Magnet"){
				anim.SetTrigger("FetchBomb");
			}else if(name == "Bomb" && rigidbody2D.isKinematic){
				magnet.collider2D.enabled = false;
				rigidbody2D.isKinematic = false;
				anim.enabled = false;
				StartCoroutine(Boom());
			}
		}
	}

	public IEnumerator Boom(){
		yield return new WaitForSeconds(2f);
		Game.Manager.Sound.Play(sfx.Boom);
		GetComponent<Animator>().SetTrigger("Boom");
	}

	public void Poof(){
		transform.position = init;
		magnet.collider2D.enabled = true;
		rigidbody2D.isKinematic = true;
		anim.enabled = true;
		anim.SetTrigger("Restart");
		GetComponent<Animator>().SetTrigger("Bomb");
		Game.Manager.ResetGame();
	}

	public void Smash(){
		Game.Manager.Sound.Play(sfx.Smash);
	}
}
