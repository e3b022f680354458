/*
 * Holds the state shared by board pieces: current and base type, life, power, grid and world
 * coordinates, renderer and animator references, and motion flags that subclasses drive.
 * Initialize centres a piece in its cell, Become sets stats from the type, and ApplyImage and
 * ArrowAnim produce visuals only outside benchmark mode.
 */
using UnityEngine;

public class UnitBase : MonoBehaviour {

    // types
    public unit baseType;
    /// <summary>
    /// type can differ from baseType, as while frozen; the image triggers use baseType.
    /// </summary>
    public unit type;

    public bool hero;

    public int power;
	public int baseLife;
	public int life;

    // cordinates
    public Vector2 cords;
    /// <summary>
    /// gotoCords and initCords are world positions, while cords is a grid index.
    /// </summary>
    public Vector3 gotoCords;
    public Vector3 initCords;

    // renderer and animation
    public SpriteRenderer sprite;
    public Animator anim;
    public Animator frost;

    // actions
    public bool moving;
	public bool fadeOut;
	public bool fadeIn;

	public int multiplier = 1;

	public virtual void Awake () {
		anim = GetComponent<Animator>();
		sprite = GetComponent<SpriteRenderer>();
	}
	
	public virtual void Initialize(Vector2 newCords){
		cords = newCords;
		// Cell size in local units; for example, size 1 at cords (2,3) gives (2.5, 3.5, 9).
		float nextLocation = Game.Manager.Builder.unitWidth / (Game.Manager.scale * Game.Manager.pixelToUnits);
		transform.localPosition = new Vector3(nextLocation / 2 + cords.x * nextLocation, nextLocation / 2 + cords.y * nextLocation ,9);
		initCords = transform.position;
	}

	public void Become(unit theType){
		// Frozen is not a valid base type, so such calls change nothing.
		if(theType != unit.frozen){
			ChangeType(theType);
			baseType = type;
			// Sword, spear and barbarian get 2 life and others 1; archers get power 2 and others
			// 1.
			if(type == unit.sword || type == unit.spear || type == unit.barbarian){
				life = 2;
			}else{
				life = 1;
			}
			
			if(type == unit.archer){
				power = 2;
			}else{
				power = 1;
			}
			
			baseLife = life;
			// Each guide shows while its first-time counter is 0.
			if(theType == unit.archer && Game.Manager.firstArcher == 0){
				Game.Manager.Guide(first.Archer);
            } else if (theType == unit.mage && Game.Manager.firstMage == 0)
            {
                Game.Manager.Guide(first.Mage);
            } else if (theType == unit.medic && Game.Manager.firstMedic == 0)
            {
                Game.Manager.Guide(first.Medic);
            }
		}
	}

    public void BecomeHero()
    {
		if(Game.Manager.benchmark){
			Game.Manager.Benchmark.lvl.heroes ++;
		}
        hero = true;
		anim.SetBool("Hero", true);
    }
	
	public void ChangeType(unit theType){
		type = theType;
	}
	
	/// <summary>
	/// Applies animations for identifying type of the unit.
	/// </summary>
	public void ApplyImage(){
		if(!Game.Manager.benchmark){
			if(!hero){
				// Trigger names are baseType's enum name, with "Hero" appended for heroes.
				anim.SetTrigger(baseType.ToString());
			}else{
				anim.SetTrigger(baseType.ToString() + "Hero");
			}
		}
	}

	public void ArrowAnim(bool myAttack, int deadlyPackage){
		if(!Game.Manager.benchmark){
			Effect arrow = ((GameObject)Instantiate(Game.Manager.effect, transform.position, Quaternion.identity)).GetComponent<Effect>();
			arrow.transform.localScale = arrow.transform.localScale * Game.Manager.Builder.unitScale * Game.Manager.scale;
			Transform target;
			if(myAttack){
				target = Game.Manager.UI.enemyHeart;
			}else{
				target = Game.Manager.UI.heart.transform;
			}
			// atan(dx/dy) turns the arrow toward its target, so a target straight above gives 0;
			// enemy arrows are then flipped by 180 degrees.
			arrow.transform.rotation = Quaternion.Euler(0,0,Mathf.Atan((transform.position.x - target.position.x)/(target.position.y - transform.position.y)) * Mathf.Rad2Deg);
			if(!myAttack){
				arrow.transform.Rotate(new Vector3(0,0,180));
			}
			arrow.isMine = myAttack;
			arrow.Arrow(target, deadlyPackage, myAttack);
		}
	}
}
