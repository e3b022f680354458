using System;
using Soomla.Store;

namespace Soomla.BlackSmith
{
    public class StoreAssets : IStoreAssets
    {
        /// <summary>
        /// Raise this number whenever the items below change, so the store picks up the new
        /// definitions.
        /// </summary>
        public int GetVersion()
        {
            return 1;
        }

        public VirtualCurrency[] GetCurrencies()
        {
            return new VirtualCurrency[]{COIN_CURRENCY};
        }

        public VirtualGood[] GetGoods()
        {
            // No goods are sold for coins; coins only come from the packs.
            return new VirtualGood[]{};
        }

        public VirtualCurrencyPack[] GetCurrencyPacks()
        {
            return new VirtualCurrencyPack[]{Tier1, Tier2, Tier3, Tier4};
        }

        public VirtualCategory[] GetCategories()
        {
            return new VirtualCategory[]{GENERAL_CATEGORY};
        }

        public NonConsumableItem[] GetNonConsumableItems()
        {
            return new NonConsumableItem[]{AdBlock};
        }

        /// <summary>
        /// The item id "Coin_Currency" must match the currency id named in every pack and
        /// COIN_CURRENCY_ITEM_ID.
        /// </summary>
        public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency(
            "Coins",
            "",
            "Coin_Currency"
        );

        /// <summary>
        /// Item ids ("Tier1") are the store's own keys, while the lowercase product ids must match
        /// the market listing. Coins per price unit: 2200/5 = 440 here.
        /// </summary>
        public static VirtualCurrencyPack Tier1 = new VirtualCurrencyPack(
            "2200 Coins", // name
            "Some Coins", // description
            "Tier1", // item id
            2200, // number of currencies in the pack
            "Coin_Currency", // the currency associated with this pack
            new PurchaseWithMarket(
                "tier1", // product id (should be setup in the market as well)
                5)); // price

        /// <summary>
        /// 3400/9 gives about 378 coins per price unit.
        /// </summary>
        public static VirtualCurrencyPack Tier2 = new VirtualCurrencyPack(
            "3400 Coins", // name
            "Lots of Coins", // description
            "Tier2", // item id
            3400, // number of currencies in the pack
            "Coin_Currency", // the currency associated with this pack
            new PurchaseWithMarket(
                "tier2", // product id (should be setup in the market as well)
                9)); // price

        /// <summary>
        /// 5200/10 gives 520 coins per price unit.
        /// </summary>
        public static VirtualCurrencyPack Tier3 = new VirtualCurrencyPack(
            "5200 Coins", // name
            "A great amount of Coins", // description
            "Tier3", // item id
            5200, // number of currencies in the pack
            "Coin_Currency", // the currency associated with this pack
            new PurchaseWithMarket(
                "tier3", // product id (should be setup in the market as well)
                10)); // price

        /// <summary>
        /// 12000/20 gives 600 coins per price unit, the most of the four packs.
        /// </summary>
        public static VirtualCurrencyPack Tier4 = new VirtualCurrencyPack(
            "12000 Coins", // name
            "Ulimate Coin Pack", // description
            "Tier4", // item id
            12000, // number of currencies in the pack
            "Coin_Currency", // the currency associated with this pack
            new PurchaseWithMarket(
                "tier4", // product id (should be setup in the market as well)
                20)); // price

        /// <summary>
        /// As a non-consumable item, the ad removal stays owned after one purchase instead of being
        /// used up.
        /// </summary>
        public static NonConsumableItem AdBlock = new NonConsumableItem(
            "AdBlocker", // Name
            "Remove The Ads from the Game.", // Descript
            "AdBlock", // Item id
            new PurchaseWithMarket(
                new MarketItem(
                    "adblock",
                    MarketItem.Consumable.NONCONSUMABLE,
                    1)));

        /** Categories **/
        public static VirtualCategory GENERAL_CATEGORY = new VirtualCategory(
            "General", new System.Collections.Generic.List<string>(){}
            );

        /// <summary>
        /// This copies the literal used above, so change both together.
        /// </summary>
        public const String COIN_CURRENCY_ITEM_ID = "Coin_Currency";
    }
}
