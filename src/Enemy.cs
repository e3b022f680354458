/*
 * Drives one enemy unit on a grid. It registers itself in Game.Manager.EnemyUnits under its cords,
 * moves, attacks and takes damage, and reports progress back to Game.Manager.AI. FixedUpdate runs
 * whichever of the moving, fadeOut and fadeIn flags are set. The animation helpers do nothing in
 * benchmark mode, and most of them end in a coroutine that calls the AI after a delay. Die
 * unregisters the unit, but outside benchmark mode the object is destroyed only when a fatal Hit
 * finishes its fade-out.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Enemy : UnitBase
{
	private string animToPlay;

	/// <summary>
	/// Set to false the first time a fatal hit drops coins, so one enemy pays out at most once.
	/// </summary>
	private bool coinAvailabe = true;

	public override void Awake()
	{
		base.Awake();
	}

	public override void Initialize(Vector2 newCords)
	{
		base.transform.localScale = new Vector3(Game.Manager.Builder.unitScale, Game.Manager.Builder.unitScale, 1f);
		base.transform.parent = Game.Manager.Builder.enemyParent;
		base.Initialize(newCords);
		this.ChangeType(Game.Manager.ValidEnemy());
		// Dictionary.Add throws if another unit already holds these cords, so the cell must be
		// free.
		Game.Manager.EnemyUnits.Add(this.cords, this);
	}

	private void FixedUpdate()
	{
		if (this.moving)
		{
			this.Move();
		}
		if (this.fadeOut)
		{
			this.FadeOut();
		}
		if (this.fadeIn)
		{
			this.FadeIn();
		}
	}

	public void Move()
	{
		// Steps at most speed * fixedDeltaTime toward gotoCords each physics tick, and never
		// overshoots.
		base.transform.position = Vector3.MoveTowards(base.transform.position, this.gotoCords, Time.fixedDeltaTime * Game.Manager.speed);
		if (Game.Manager.V3Equal(base.transform.position, this.gotoCords))
		{
			this.moving = false;
			this.MoveReached();
		}
	}

	public void MoveReached()
	{
		Game.Manager.AI.UnitArrived();
	}

	public void Spawn(Vector2 theCords)
	{
		this.Initialize(theCords);
		// Initialize has already picked a type, and this picks another before Become and
		// ApplyImage use it.
		this.ChangeType(Game.Manager.ValidEnemy());
		this.Become(this.type);
		this.ApplyImage();
		this.SpawnAnim();
	}

	public void Attack()
	{
		if (!Game.Manager.gameIsOver)
		{
			// The AI counts attacks in flight. Each animation's Delay coroutine later calls
			// UnitsAttacked, but in benchmark mode no animation runs, so that callback never
			// comes.
			Game.Manager.AI.attackingUnits++;
			Game.Manager.AI.UnitsToDoAttack.Remove(this);
			if (!Game.Manager.AttackedByUnit.Contains(this.type))
			{
				Game.Manager.AttackedByUnit.Add(this.type);
			}
			if (this.type == unit.archer)
			{
				this.ArrowAnim(false, 1);
				Game.Manager.LooseLife(1);
				return;
			}
			if (this.type == unit.mage)
			{
				Unit target = Game.Manager.RandomUnit();
				while (target.type == unit.frozen)
				{
					target = Game.Manager.RandomUnit();
				}
				target.Froze(this.power);
				this.MagicAnim();
				return;
			}
			if (this.type == unit.medic)
			{
				Game.Manager.AI.Heal(this.power);
				this.HealAnim();
				return;
			}
			this.HitAnim();
			Game.Manager.LooseLife(1);
		}
	}

	/// <summary>
	/// Damage depends on baseType, not the current type, so a frozen enemy keeps its weaknesses.
	/// For example, a spear with baseLife 10 and life 10, hit by a sword with Power 3, takes 6 and
	/// ends at life 4. That is not above 5 but is above 0, so the result is broken.
	/// </summary>
	public hitType GotAttacked(Unit attacker)
	{
		switch (this.baseType)
		{
		case unit.sword:
			if (attacker.type == unit.barbarian)
			{
				this.LooseLife(attacker.Power() * 2);
			}
			else
			{
				this.LooseLife(attacker.Power());
			}
			break;
		case unit.spear:
			if (attacker.type == unit.sword)
			{
				this.LooseLife(attacker.Power() * 2);
			}
			else
			{
				this.LooseLife(attacker.Power());
			}
			break;
		case unit.barbarian:
			if (attacker.type == unit.spear)
			{
				this.LooseLife(attacker.Power() * 2);
			}
			else
			{
				this.LooseLife(attacker.Power());
			}
			break;
		case unit.archer:
			this.LooseLife(attacker.Power());
			break;
		case unit.mage:
			this.LooseLife(attacker.Power());
			break;
		case unit.medic:
			this.LooseLife(attacker.Power());
			break;
		}
		if (this.life > this.baseLife / 2)
		{
			return hitType.simple;
		}
		if (this.life > 0)
		{
			return hitType.broken;
		}
		return hitType.fatal;
	}

	public void WalkDown(int toRow)
	{
		// Reads the target world position before cords changes, using the same column and the new
		// row.
		this.gotoCords = Game.Manager.enemyGridPositions[new Vector2(this.cords.x, toRow)];
		// The old key is removed before the new one is added, so the unit never collides with its
		// own entry.
		Game.Manager.EnemyUnits.Remove(this.cords);
		this.cords = new Vector2(this.cords.x, toRow);
		Game.Manager.EnemyUnits.Add(this.cords, this);
		if (!Game.Manager.benchmark)
		{
			this.moving = true;
		}
	}

	public void Froze()
	{
		// Skipped when the unit is already frozen, so FrozenEnemies gets no duplicate entry and no
		// second frost effect.
		if (this.type != unit.frozen)
		{
			if (!Game.Manager.benchmark)
			{
				this.frost = ((GameObject)UnityEngine.Object.Instantiate(Game.Manager.effect, base.transform.position, Quaternion.identity)).GetComponent<Animator>();
				this.frost.transform.parent = base.transform;
				this.frost.transform.localScale = Vector3.one;
				this.frost.GetComponent<Effect>().isMine = false;
				this.frost.SetTrigger("Freeze");
			}
			Game.Manager.AI.FrozenEnemies.Add(this);
			this.type = unit.frozen;
		}
	}

	public void UnFroze()
	{
		// Restores the type that Froze overwrote.
		this.type = this.baseType;
		this.UnFreezeAnim();
	}

	public void HealAnim()
	{
		if (!Game.Manager.benchmark)
		{
			if (Game.Manager.AI.life < Game.Manager.AI.baseLife)
			{
				Transform effect = ((GameObject)UnityEngine.Object.Instantiate(Game.Manager.healFx)).transform;
				effect.localPosition = this.initCords;
				effect.localScale = effect.localScale * Game.Manager.Builder.unitScale;
			}
			// Runs even when no heal effect is shown, so the AI is still told the attack finished.
			base.StartCoroutine(this.Delay(0.5f));
		}
	}

	public void HitAnim()
	{
		if (!Game.Manager.benchmark)
		{
			Effect wave = ((GameObject)UnityEngine.Object.Instantiate(Game.Manager.effect, base.transform.position, Quaternion.identity)).GetComponent<Effect>();
			wave.transform.parent = base.transform.parent;
			wave.transform.localScale = base.transform.localScale;
			wave.rigidbody2D.gravityScale = 2 * Game.Manager.resolutionSpeed;
			wave.EnemyWave(new Vector3(this.initCords.x, Game.Manager.UI.myBar.position.y), this.type);
			base.StartCoroutine(this.Delay(1f));
		}
	}

	public void MagicAnim()
	{
		if (!Game.Manager.benchmark)
		{
			Transform effect = ((GameObject)UnityEngine.Object.Instantiate(Game.Manager.mageFx)).transform;
			effect.localPosition = this.initCords;
			effect.localScale = effect.localScale * Game.Manager.Builder.unitScale;
			base.StartCoroutine(this.Delay(1f));
		}
	}

	public void UnFreezeAnim()
	{
		if (!Game.Manager.benchmark)
		{
			Game.Manager.Sound.Play(sfx.UnFroze);
			this.frost.SetTrigger("UnFreeze");
		}
	}

	public void SpawnAnim()
	{
		if (!Game.Manager.benchmark)
		{
			Transform effect = ((GameObject)UnityEngine.Object.Instantiate(Game.Manager.spawnFx)).transform;
			effect.localPosition = this.initCords;
			effect.localScale = effect.localScale * Game.Manager.Builder.unitScale;
			base.StartCoroutine(this.DelaySpawn(0.4f));
		}
	}

	private IEnumerator Delay(float delay)
	{
		yield return new WaitForSeconds(delay);
		Game.Manager.AI.UnitsAttacked();
	}

	private IEnumerator DelaySpawn(float delay)
	{
		// Starts fully transparent, and fadeIn is raised a frame later so the first frame renders
		// invisible.
		this.sprite.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 0);
		yield return new WaitForEndOfFrame();
		this.fadeIn = true;
		yield return new WaitForSeconds(delay);
		Game.Manager.AI.UnitSpawned();
	}

	public void LooseLife(int damage)
	{
		this.life -= damage;
		if (this.life <= 0)
		{
			this.Die();
		}
	}

	public void Die()
	{
		// Tallies by the current type, so an enemy killed while frozen counts under frozen.
		if (Game.Manager.KilledUnits.ContainsKey(this.type))
		{
			Game.Manager.KilledUnits[this.type]++;
		}
		else
		{
			Game.Manager.KilledUnits.Add(this.type, 1);
		}
		Game.Manager.scoreKilledUnits++;
		if (Game.Manager.benchmark)
		{
			Game.Manager.Benchmark.lvl.coins++;
		}
		Game.Manager.EnemyUnits.Remove(this.cords);
		Game.Manager.AI.FrozenEnemies.Remove(this);
		// Outside benchmark mode the object stays alive, because Hit(fatal) fades it out and
		// destroys it.
		if (Game.Manager.benchmark)
		{
			this.Poof();
		}
	}

	public void Hit(hitType damageType)
	{
		// A simple hit falls through both branches and does nothing.
		if (damageType != hitType.broken)
		{
			if (damageType == hitType.fatal)
			{
				if (this.coinAvailabe)
				{
					this.coinAvailabe = false;
					for (int i = 0; i < Game.Manager.CoinRate; i++)
					{
						Game.Manager.NewCoin(base.transform.position, true);
					}
				}
				this.anim.enabled = false;
				if (this.frost != null)
				{
					// Hands the frost effect its fatal-hit handling through isMine = true before
					// unfreezing, since the unit is about to vanish.
					this.frost.GetComponent<Effect>().isMine = true;
					this.frost.SetTrigger("UnFreeze");
				}
				this.fadeOut = true;
				return;
			}
		}
		else
		{
			this.anim.SetTrigger("Broken");
			if (Game.Manager.firstWounded == 0)
			{
				Game.Manager.Guide(first.Wounded);
			}
		}
	}

	public void Poof()
	{
		Destroy(base.gameObject);
	}

	public void FadeOut()
	{
		// Lowers alpha by about 10/255 each physics tick, and destroys the object once alpha is at
		// or below 0.1.
		this.sprite.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)(this.sprite.color.a * 255f - 10f));
		if (this.sprite.color.a <= 0.1)
		{
			this.fadeOut = false;
			Destroy(base.gameObject);
		}
	}

	public void FadeIn()
	{
		// Raises alpha by about 3/255 each physics tick, and re-enables the animator once it
		// reaches full opacity.
		this.sprite.color = new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, (byte)(this.sprite.color.a * 255f + 3f));
		if (this.sprite.color.a == 1f)
		{
			this.fadeIn = false;
			this.anim.enabled = true;
		}
	}

	public Enemy UnitAbove(Enemy theUnit)
	{
		// Returns null on the top row. Otherwise the dictionary indexer throws if the neighbouring
		// cell has no entry, and the same holds for the three lookups below.
		if (theUnit.cords.y < Game.Manager.enemyHeight - 1)
		{
			return Game.Manager.EnemyUnits[new Vector2(theUnit.cords.x, theUnit.cords.y + 1f)];
		}
		return null;
	}

	public Enemy UnitBelow(Enemy theUnit)
	{
		if (theUnit.cords.y > 0f)
		{
			return Game.Manager.EnemyUnits[new Vector2(theUnit.cords.x, theUnit.cords.y - 1f)];
		}
		return null;
	}

	public Enemy UnitRight(Enemy theUnit)
	{
		if (theUnit.cords.x < Game.Manager.width - 1)
		{
			return Game.Manager.EnemyUnits[new Vector2(theUnit.cords.x + 1f, theUnit.cords.y)];
		}
		return null;
	}

	public Enemy UnitLeft(Enemy theUnit)
	{
		if (theUnit.cords.x > 0f)
		{
			return Game.Manager.EnemyUnits[new Vector2(theUnit.cords.x - 1f, theUnit.cords.y)];
		}
		return null;
	}
}
