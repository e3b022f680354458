using Soomla.Store;

namespace Soomla.BlackSmith
{
    /// <summary>
    /// Listens to the store's purchase events: a paid coin pack gives its coins, a paid ad
    /// removal turns the ads off, and an unpaid purchase changes nothing.
    /// </summary>
    public class StoreHandler
    {
        public StoreHandler()
        {
            StoreEvents.OnMarketPurchase += onMarketPurchase;
        }

        public void onMarketPurchase(string itemId)
        {
            // A handler left from an earlier start of the game does not pay twice.
            if (Game.Manager.Handler != this)
                return;
            if (itemId == StoreAssets.AdBlock.ItemId)
            {
                Game.Manager.EnableAdBlock();
                return;
            }
            foreach (VirtualCurrencyPack pack in new StoreAssets().GetCurrencyPacks())
            {
                if (pack.ItemId == itemId)
                {
                    Game.Manager.GainCoins(pack.CurrencyAmount);
                    Game.Manager.CoinArrived();
                }
            }
        }
    }
}
