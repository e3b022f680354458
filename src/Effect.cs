/*
 * Animates battle projectiles and applies their damage on arrival. Arrow moves by MoveTowards in
 * FixedUpdate after a short random delay and takes damage from the AI's or the player's tempLife.
 * Wave and EnemyWave leave the motion to the rigidbody while Update watches for the target height,
 * after which the effect fades and destroys itself. birthTime stamps each shot so that arrows
 * landing together play one sound.
 */
using UnityEngine;
using System.Collections;


public class Effect : MonoBehaviour {
	public float distanceFromTarget;
	public Vector3 target;
	public bool moving;
	public bool movingTowardsMe;
	public projectile type;
	public Enemy targetEnemy;
	private float birthTime;
	public bool isMine;
	private bool fadeOut;
	public SpriteRenderer sprite;
	public Animator anim;
	private int damage;
	private hitType damageType;
	private bool myAttack;
	
	void Awake () {
		anim = GetComponent<Animator>();
		sprite = GetComponent<SpriteRenderer>();
	}

	void FixedUpdate () {
		if (moving && type==projectile.arrow) MoveArrow();
		if (fadeOut) FadeOut ();
	}
	void Update () {
		if (moving && type==projectile.wave) MoveWave();
		if (movingTowardsMe) MoveWaveToMe();
	}

	private void MoveArrow () {
		transform.position = Vector3.MoveTowards (transform.position, target, Time.fixedDeltaTime*Game.Manager.speed*4f);
		if (Game.Manager.V3Equal (transform.position,target) ) {
			moving=false;
			GetComponent<Animator>().SetTrigger("Hit");
			ArrowHit();
			if (myAttack) {
				Game.Manager.AI.tempLife-=damage;
			} else {
				Game.Manager.tempLife-=damage;
			}
		}
	}

	private void MoveWave () {
		// Only y is compared, so the wave stops once it reaches or passes the target height,
		// whatever its x.
		if (transform.position.y >= target.y) {
			rigidbody2D.isKinematic=true;
			moving=false;
			WaveHit ();
			if (targetEnemy!=null) targetEnemy.Hit (damageType);
				else {
					Game.Manager.AI.tempLife-=damage;
				}
			fadeOut=true;
		}
	}

	private void MoveWaveToMe () {
		if (transform.position.y <= target.y) {
			rigidbody2D.isKinematic=true;
			movingTowardsMe=false;
			// Only the first wave to land while enemyHitSounded is false plays the sound.
			if (!Game.Manager.AI.enemyHitSounded) {
				Game.Manager.AI.enemyHitSounded = true;
				Game.Manager.Sound.Play(sfx.Attacked);
			}

			Game.Manager.tempLife--;
			Game.Manager.UI.bar.SetTrigger("Hit");
			fadeOut=true;
		}
	}

	public void FadeOut () {
		// Resets the colour to white and lowers alpha by 10 of 255 each fixed step, so from full
		// opacity it takes about 23 steps to reach 0.1.
		sprite.color=new Color32(255,255,255,(byte)(sprite.color.a*255-10));
		if (sprite.color.a <= 0.1) {
			fadeOut=false;
			Destroy (gameObject);
		}
	}

	public void Wave (attackType typeOfAttack, Enemy theTargetEnemy, Vector3 targetSpot, unit unitType, int deadlyPackage, hitType theHitType) {
		damage=deadlyPackage;
		damageType=theHitType;
		if (theTargetEnemy != null) {
			// birthTime orders hits: turn 3, comboStreak 2 and y 150 give 3 + 0.02 + 0.015 =
			// 3.035.
			birthTime=Game.Manager.turn + Game.Manager.comboStreak/100f + theTargetEnemy.cords.y/10000f;
		} else {
			birthTime=Game.Manager.turn + Game.Manager.comboStreak/100f + Game.Manager.enemyHeight/10000f;
		}
		type=projectile.wave;
		GetComponent<Animator>().SetTrigger(unitType.ToString()+"Soul");
		targetEnemy = theTargetEnemy;
		target = targetSpot;
		rigidbody2D.isKinematic = false;
		moving=true;
	}

	public void EnemyWave (Vector3 targetSpot, unit unitType ) {
		transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
		type=projectile.wave;
		GetComponent<Animator>().SetTrigger(unitType.ToString()+"Soul");
		sprite.sortingLayerName = "GUI";
		sprite.sortingOrder = 2;
		target = targetSpot;
		rigidbody2D.isKinematic = false;
		movingTowardsMe=true;
	}
	
	public void WaveHit () {
		Game.Manager.lanesWaveHitSounded = birthTime;
		Splatter ();
	}

	public void Splatter () {
		Game.Manager.Sound.Play(sfx.Hit1);
	}

	public void Arrow (Transform arrowTarget, int deadlyPackage, bool isMine) {
		damage=deadlyPackage;
		myAttack=isMine;
		birthTime=Game.Manager.turn + Game.Manager.comboStreak/10f;
		type=projectile.arrow;
		renderer.sortingLayerName = "GUI";
		GetComponent<Animator>().SetTrigger("Arrow");
		target=arrowTarget.position;
		StartCoroutine(Delay(Random.Range(0,0.1f)));
	}

	public void ArrowHit () {
		// Arrows sharing one birthTime play one sound: the first raises arrowWaveSounded to that
		// value and the rest fail this check.
		if (birthTime > Game.Manager.arrowWaveSounded) {
			Game.Manager.arrowWaveSounded = birthTime;
			Game.Manager.Sound.Play(sfx.Arrow);
		}
		if (!isMine) { 
			if (!Game.Manager.AI.enemyArrowSounded) {
				Game.Manager.AI.enemyArrowSounded=true;
				Game.Manager.Sound.Play(sfx.Arrow);
			}
			Game.Manager.AI.UnitsAttacked();
		}
	}

	public void AttackLaneFixSize () {
		//Scale a background
		SpriteRenderer sp = GetComponent<SpriteRenderer>();
		Rect size = sp.sprite.rect;
		float height = size.height/Game.Manager.pixelToUnits;
		// Stretches the sprite vertically to span distanceFromTarget: a 100-pixel sprite at 100
		// pixels per unit is 1 unit tall, so a distance of 3.5 gives a y scale of 3.5.
		float scaleRatio = distanceFromTarget/height;
		transform.localScale= new Vector3(1,scaleRatio,1);
	}

	IEnumerator Delay(float delay) {
		// Hiding the arrow during a random 0 to 0.1 second wait staggers arrows fired together.
		GetComponent<Renderer>().enabled=false;
		yield return new WaitForSeconds(delay);
		GetComponent<Renderer>().enabled=true;
		moving=true;
	}

	public void AttackFinish () {
		Done ();
	}

	public void UnitUnfreezed () {
		if (!isMine) Game.Manager.AI.UnitUnfrozed();
		Done ();
	}
	
	public void Done () {
		Destroy (gameObject);
	}
}
