/*
 * A text pop-up that appears at the score display, parented under the Graphics object, then fades
 * out and destroys itself.
 */
using UnityEngine;

public class ScorePop : MonoBehaviour {

	private Vector3 initScale;
	private Vector3 target;
	private TextMesh theText;
	private bool fadeOut;
	// Use this for initialization
	void Awake () {
		theText = GetComponent<TextMesh>();
		transform.parent = GameObject.Find("Graphics").transform;
		transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
	}
	
	void Start () {
		transform.position = Game.Manager.UI.score.transform.position;
		fadeOut = true;
	}
	
	void FixedUpdate(){
		if(fadeOut)
			FadeOut();
	}
	
	
	
	private void FadeOut(){
		// Alpha drops by 5 of 255 each physics step while the colour stays fixed green, so from
		// full opacity it falls below 0.1 (about 25) after roughly 46 steps.
		theText.color = new Color32(60, 182, 16, (byte) (theText.color.a*255 - 5));
		if(theText.color.a <= 0.1)
		{
			fadeOut = false;
			Destroy(gameObject);
		}
	}
}
