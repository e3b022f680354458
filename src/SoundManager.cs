/*
 * Loads a clip for every sfx enum value, plus six music tracks, into name-keyed dictionaries and
 * registers with Game.Manager. It picks a track by scene name. Play routes each effect to a
 * source, and Update fades the music volume toward 0.3.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour {
	#region Attributes
	public AudioSource music, SFX, overSFX;
	public Dictionary<string, AudioClip> SFXs, Musics;
	public float speed = 5, lastCoin;
	bool fadeIn;
	#endregion

	void Awake() {
		SFXs = new Dictionary<string, AudioClip>();
		foreach (sfx item in System.Enum.GetValues(typeof(sfx))) {
			// Dictionary keys are the enum names, and the clip paths are built from the same
			// names.
			SFXs.Add(item.ToString(),(AudioClip)Resources.Load("Sounds/SFX/"+item.ToString()));
		}
		Musics = new Dictionary<string, AudioClip>();
		Musics.Add("Battle1",(AudioClip)Resources.Load("Sounds/Music/Battle1"));
		Musics.Add("Battle2",(AudioClip)Resources.Load("Sounds/Music/Battle2"));
		Musics.Add("Battle3",(AudioClip)Resources.Load("Sounds/Music/Battle3"));
		Musics.Add("Map",(AudioClip)Resources.Load("Sounds/Music/Map"));
		Musics.Add("BossLevel",(AudioClip)Resources.Load("Sounds/Music/BossLevel"));
		Musics.Add("Store",(AudioClip)Resources.Load("Sounds/Music/Store"));
		Game.Manager.Sound = this;

		//set music
		if(Application.loadedLevelName == "Game") {
			// Random.Range with ints excludes its maximum, so this picks Battle1 to Battle3. A
			// boss level then overrides the choice.
			music.clip = Musics["Battle"+Random.Range(1,4)];
			if(Game.Manager.Lvls.LevelCategory(Game.Manager.lastLevel) == lvlCategory.BattleBoss) {
				music.clip = Musics["BossLevel"];
			} 
		} else if(Application.loadedLevelName == "Benchmark") {
			music.clip = Musics["BossLevel"];
		} else if (Application.loadedLevelName == "Results") {
			music.clip = Musics["BossLevel"];
		} else if (Application.loadedLevelName == "ShowCase") {
			music.clip = Musics["BossLevel"];
		} else if (Application.loadedLevelName == "Store") {
			music.clip = Musics["Store"]; 
		} else if (Application.loadedLevelName == "EndScene") {
			music.clip = Musics["Battle1"]; 
			music.volume = 0.5f;
		} else if (Application.loadedLevelName == "Credits") {
			music.clip = Musics["BossLevel"]; 
		}
		//start the music
		if(Application.loadedLevelName != "Map") {
			music.Play();
			fadeIn = true;
		}
	}
	#region Methods
	public void MapMusic() {
		music.clip = Musics["Map"];
		music.Play();
		fadeIn = true;
	}

	public void Play(sfx sound) {
		if(!Game.Manager.benchmark) {
			if(sound == sfx.Combo1) {
				// The combo sound follows the streak, and any streak above 5 is capped at Combo5.
				// For example, a streak of 3 plays Combo3.
				if(Game.Manager.comboStreak>5) {
					SFX.PlayOneShot(SFXs["Combo5"]);
				} else {
					SFX.PlayOneShot(SFXs["Combo"+Game.Manager.comboStreak]);
				}
			} else if (sound == sfx.Hit1) {
				SFX.PlayOneShot(SFXs["Hit"+Random.Range(1,4)]);
			} else if (sound == sfx.SuperCombox4 || sound == sfx.SuperCombox5 || sound == sfx.SuperCombox6) {
				// These three play on overSFX, so they do not share the SFX source.
				overSFX.PlayOneShot(SFXs[sound.ToString()]);
			} else if (sound == sfx.Coin) {
				// This throttles coin sounds to one per 0.04 s. Ten coins collected in the same
				// frame produce one sound.
				if(Time.time - lastCoin >= 0.04f) {
					SFX.PlayOneShot(SFXs[sound.ToString()]);
					lastCoin = Time.time;
				}
			} else {
				SFX.PlayOneShot(SFXs[sound.ToString()]);
			}
		}
	}
	public void MenuFireLoop() {
		SFX.loop = true;
		SFX.clip = SFXs["Fire"];
		SFX.Play();

	}

	void Update() {
		if(fadeIn) {
			// On each frame the volume eases toward 0.3, and the fade ends once it reaches 0.3.
			// EndScene starts at 0.5, so one step only lowers it slightly before the fade ends.
			music.volume = Mathf.Lerp(music.volume, 0.3f, Time.deltaTime * speed/10);
			if(music.volume >= 0.3f) {
				fadeIn = false;
			}
		}
	}
	#endregion
}
