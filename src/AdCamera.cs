using UnityEngine;

/// <summary>
/// Carries the in-house ad, shown until a banner loads and never with the ads blocked.
/// </summary>
public class AdCamera : MonoBehaviour {
	public GameObject theAd;

	void Awake () {
		Game.Manager.Ads.myAd = this;
		theAd.SetActive(Game.Manager.AdBlock == 0 && !Game.Manager.adsOn);
	}
}
