// Stand-in for the Soomla Unity3D store's billing (StoreController, StoreInventory, StoreEvents).
// It opens no connection: no purchase is ever paid, except through the test-only StoreInventory.TestPays.
using System;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

namespace Soomla
{
    public static class StoreController
    {
        internal static readonly List<string> ItemIds = new List<string>();

        public static void Initialize(IStoreAssets assets)
        {
            ItemIds.Clear();
            foreach (VirtualItem item in assets.GetCurrencyPacks()) ItemIds.Add(item.ItemId);
            foreach (VirtualItem item in assets.GetNonConsumableItems()) ItemIds.Add(item.ItemId);
            foreach (VirtualItem item in assets.GetGoods()) ItemIds.Add(item.ItemId);
            Player.Print("billing: store initialized (" + string.Join(", ", ItemIds) + ")");
        }

        public static void StartIabServiceInBg()
        {
            Player.Print("billing: service started");
        }
    }

    public static class StoreInventory
    {
        /// <summary>The purchase is never paid here: it is reported cancelled.</summary>
        public static void BuyItem(string itemId)
        {
            Check(itemId);
            Player.Print("billing: " + itemId + " not paid");
            StoreEvents.RaiseCancelled(itemId);
        }

        /// <summary>Test-only: the market pays for the item, as a real purchase would.</summary>
        public static void TestPays(string itemId)
        {
            Check(itemId);
            Player.Print("billing: paid " + itemId);
            StoreEvents.RaisePurchase(itemId);
        }

        static void Check(string itemId)
        {
            if (itemId == null || !StoreController.ItemIds.Contains(itemId))
                throw new ArgumentException("no store item with id " + itemId, "itemId");
        }
    }
}

namespace Soomla.Store
{
    public static class StoreEvents
    {
        /// <summary>The item id of a paid purchase.</summary>
        public static event Action<string> OnMarketPurchase;

        /// <summary>The item id of a purchase that was refused or not paid.</summary>
        public static event Action<string> OnMarketPurchaseCancelled;

        internal static void RaisePurchase(string itemId)
        {
            if (OnMarketPurchase != null) OnMarketPurchase(itemId);
        }

        internal static void RaiseCancelled(string itemId)
        {
            if (OnMarketPurchaseCancelled != null) OnMarketPurchaseCancelled(itemId);
        }
    }
}
