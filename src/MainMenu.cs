/*
 * Sets up the store, Facebook and Google Play Games when the menu starts, syncs scores if signed
 * in and online, stretches the loading sprite over the screen and starts the menu fire sound.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	public Transform loading;

	void Awake(){
	}

	// Use this for initialization
	void Start () {
		Game.Manager.Handler = new Soomla.BlackSmith.StoreHandler();
		Soomla.StoreController.Initialize(new Soomla.BlackSmith.StoreAssets());

		FB.Init(Game.Manager.FBHandler.FacebookConected, null, null);

		GooglePlayGames.PlayGamesPlatform.Activate();
		if(Social.localUser.authenticated && Application.internetReachability != NetworkReachability.NotReachable){
			Game.Manager.SyncScores();
		}

		Rect rect = loading.GetComponent<SpriteRenderer>().sprite.rect;
		// Scale is screen size over sprite pixel size, e.g. a 1280-wide screen and 640-pixel
		// sprite give x scale 2.
		loading.localScale = new Vector3((Screen.width / rect.width), (Screen.height / rect.height));

		Game.Manager.Sound.MenuFireLoop();
	}	
}
