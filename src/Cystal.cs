/*
 * Breaks a crystal into shards: CreateShards swaps this object for an instance of the shard prefab
 * at the same local position, and each instance whose name isn't exactly "Crystal" flings its
 * children outward on Start.
 */
using UnityEngine;
using System.Collections;

public class Cystal : MonoBehaviour {
	
	void Start () {
		if (name != "Crystal") Explosion ();
	}	
	
	void Explosion () {
		foreach (Transform child in transform) {
			// The push scales with each child's offset from the centre, so outer shards fly
			// faster.
			child.rigidbody2D.AddForce(child.localPosition*400);
		}
	}
	
	IEnumerator Die () {
		yield return new WaitForSeconds(3);
		Destroy(transform.parent.gameObject);
	}
	
	public void CreateShards () {
		Game.Manager.Sound.Play(sfx.CrystalBreak);
		var go = Instantiate(Game.Manager.crystalShards) as GameObject;
		Transform child = go.transform;
		child.parent = transform.parent;
		child.localPosition = transform.localPosition;
		child.localScale = Vector3.one;
		Destroy (gameObject);
	}
	
	public void Crack1 () {
		Game.Manager.Sound.Play(sfx.Crack1);
	}
	
	public void Crack2 () {
		Game.Manager.Sound.Play(sfx.Crack2);
	}
}
