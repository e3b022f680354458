// Stand-in for the Soomla Unity3D store's item definitions (IStoreAssets, virtual items, MarketItem).
// It opens no connection: these only hold what the game declares.
using System.Collections.Generic;

namespace Soomla
{
    public class MarketItem
    {
        public enum Consumable { NONCONSUMABLE, CONSUMABLE }

        /// <summary>
        /// All three arguments are dropped here, while Soomla's MarketItem keeps the product id,
        /// the consumable kind and the price.
        /// </summary>
        public MarketItem(string productId, Consumable consumable, double price) { }
    }
}

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
        NonConsumableItem[] GetNonConsumableItems();
    }

    public abstract class VirtualItem
    {
        protected VirtualItem(string name, string itemId)
        {
            Name = name;
            ItemId = itemId;
        }

        public string Name { get; private set; }
        public string ItemId { get; private set; }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, itemId) { }
    }

    public abstract class VirtualGood : VirtualItem
    {
        protected VirtualGood(string name, string itemId) : base(name, itemId) { }
    }

    /// <summary>purchaseType is the game's Soomla.PurchaseType (declared in the game's own code).</summary>
    public class VirtualCurrencyPack : VirtualItem
    {
        /// <summary>
        /// description and purchaseType are dropped here; Soomla's pack keeps both.
        /// </summary>
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount,
            string currencyItemId, object purchaseType) : base(name, itemId)
        {
            CurrencyAmount = currencyAmount;
            CurrencyItemId = currencyItemId;
        }

        public int CurrencyAmount { get; private set; }
        public string CurrencyItemId { get; private set; }
    }

    public class NonConsumableItem : VirtualItem
    {
        public NonConsumableItem(string name, string description, string itemId, object purchaseType)
            : base(name, itemId) { }
    }

    public class VirtualCategory
    {
        public VirtualCategory(string name, List<string> goodsItemIds) { }
    }
}
