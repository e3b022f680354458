/*
 * Pins the slide menu to the top-left screen corner at depth 9, then moves it 2.25 units left.
 */
using UnityEngine;

public class ShowCase : MonoBehaviour {
	public TextMesh dimen;

	// Use this for initialization
	void Start () {
		GameObject slideMenu = GameObject.Find("Graphics/SlideMenu");
		slideMenu.transform.position =  Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,9));
		slideMenu.transform.localPosition -= new Vector3(2.25f,0);
	}
}
