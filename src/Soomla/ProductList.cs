/*
 * Declares purchase types: an abstract base with one subclass that wraps a market item and another
 * that holds a virtual item id with an amount. The global enums below list the game's units,
 * attacks, levels, sound effects, store items and similar values.
 */
namespace Soomla
{
    public abstract class PurchaseType {
    }
    public class PurchaseWithMarket : PurchaseType {

		public MarketItem MarketItem;
		/// <summary>
		/// Always builds a consumable market item from the given id and price.
		/// </summary>
		public PurchaseWithMarket (string productId, double price) {
			this.MarketItem = new MarketItem(productId, MarketItem.Consumable.CONSUMABLE, price);
		}
		/// <summary>
		/// Keeps the given item as passed, and null is not rejected.
		/// </summary>
		public PurchaseWithMarket(MarketItem marketItem) {
			this.MarketItem = marketItem;
		}
	}
	public class PurchaseWithVirtualItem : PurchaseType
	{
		public string ItemId;
		public int Amount;

		/// <summary>
		/// Amount is stored unchecked, so zero or negative values pass through.
		/// </summary>
		public PurchaseWithVirtualItem (string itemId, int amount) {
			this.ItemId = itemId;
			this.Amount = amount;
		}
	}
}

/// <summary>
/// These enums sit outside any namespace, so they are global.
/// </summary>
public enum AttackGroup
{
    troops = 0,
    archers,
    mages,
    medics,
    done
}
public enum achievement
{
    Executioner = 0,
    Knight,
    Assassin,
    BountyHunter,
    Barbarian,
    Rogue,
    Legionaire,
    Tactical
}
public enum attackType
{
    normal,
    fatal,
    magic
}
public enum fbAction
{
    none,
    like,
    share,
    brag,
    bragComit,
    request,
    hiScore
}
public enum first
{
    Battle = 0,
    Champion,
    EnemyAttack,
    Wounded,
    Map,
    Store,
    Archer,
    Mage,
    Medic,
    Achievement
}
public enum hitType
{
	simple,
	broken,
	fatal
}
public enum lvlCategory
{
    Empty = 0,
    BattleAttack,
    BattleArchers,
    BattleDefence,
    BattleAttackDefence,
    BattleBoss
}
public enum lvlState
{
	Inactive,
	Active,
	Boss,
	Done
}
public enum projectile
{
    arrow,
    wave,
    soul
}
/// <summary>
/// Values count up from Arrow = 0 and end at Score = 54, so inserting a member shifts every later
/// value.
/// </summary>
public enum sfx {
	Arrow = 0,
	Click,
	Coin,
	CoinLast,
	Combo1,
	Combo2,
	Combo3,
	Combo4,
	Combo5,
	Hero1,
	Hero2,
	Hit1,
	Hit2,
	Hit3,
	Hit4,
	Badge1,
	Badge2,
	Bagde3,
	Mage,
	Medic,
	Sword,
	Knight,
	Spear,
	Archer,
	Stupid,
	UnFroze,
	Victory,
	Defeat,
	Fire,
	DeepImpact,
	PageTurn,
	Spawn,
	Crystal,
	Achievement,
	SuperCombox4,
	SuperCombox5,
	SuperCombox6,
    Sloop,
    Boom,
    Smash,
    Treasure1,
    Treasure2,
    Pop,
    CrystalRecharge,
    SlideIn,
    SlideOut,
    Upgrade,
    Attacked,
    Invalid,
    Deny,
    CrystalBreak,
    Crack1,
    Crack2,
    LvlSelect,
    Score
}
public enum storeItem {
	Line = 0,
	HeroChance,
	Life,
	CoinRate,
	Coins,
	CrystalMax
}
public enum swype
{
    up,
    down,
    left,
    right
}
public enum unit
{
	sword,
    barbarian,
	spear,
	archer,
	mage,
	medic,
    frozen
}
