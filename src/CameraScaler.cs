/*
 * Sets the orthographic camera size from a pixel height, scales the graphics root and registers
 * itself with Game.Manager; outside the main menu, with AdBlock at 0, it raises the viewport
 * bottom to leave a banner strip.
 */
using UnityEngine;

public class CameraScaler : MonoBehaviour {

	public Transform graphics;

	void Awake () {
		float camHeight = Game.Manager.customScreenHeight;
		if (Application.loadedLevelName == "MainMenu") camHeight = Screen.height;
		Game.Manager.GraphicScaler = this;
		// The size is half the height in units, so 960 pixels at 100 pixels per unit gives 4.8.
		Camera.main.orthographicSize = camHeight / 2f / Game.Manager.pixelToUnits;
		graphics.localScale = new Vector3(Game.Manager.scale, Game.Manager.scale, 1);
		if (Game.Manager.AdBlock == 0 && Application.loadedLevelName != "MainMenu") AdsOn();
	}

	public void AdsOn () {
		float percentageH = Game.Manager.bannerSize/Screen.height;
		if (Screen.width < Game.Manager.defaultWidth) {
			percentageH = (Screen.width/Game.Manager.defaultWidth)*Game.Manager.bannerSize/Screen.height;
		}
		Camera.main.rect = new Rect(0, percentageH, 1, 1);
	}
}
