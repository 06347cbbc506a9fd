/*
 * Grants a product only after AppStore.Purchase answers paid. Coin packs add their CoinsRate
 * amount to the saved Coin balance, the four unlock products raise the saved Level, and ad removal
 * sets RemoveAds to 1. An unpaid answer returns before anything is written, and THIS points at
 * whichever instance woke last.
 */
using UnityEngine;

namespace Stores
{
    /// <summary>
    /// Sits on the IAP prefab beside CoinsManager, so it is kept across scene loads too.
    /// </summary>
    public class UnityInAppsIntegration : MonoBehaviour {

        public static UnityInAppsIntegration THIS;

        void Awake () {
            THIS = this;
        }

        /// <summary>
        /// Grants what the product buys once the app store answers paid.
        /// </summary>
        public void PurchaseThisProduct (string productId) {
            if (!AppStore.Purchase(productId))
            {
                return;
            }
            // The CoinsRate lookup runs first, so an id listed there is granted as coins even if
            // it also equals an unlock or ad-removal id.
            if (CoinsManager.This.CoinsRate.ContainsKey(productId))
            {
                PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin") + CoinsManager.This.CoinsRate[productId]);
            }
            else if (productId == CoinsManager.Unlock_Level_21_ID)
            {
                UnlockLevel(21);
            }
            else if (productId == CoinsManager.Unlock_Level_41_ID)
            {
                UnlockLevel(41);
            }
            else if (productId == CoinsManager.Unlock_Level_61_ID)
            {
                UnlockLevel(61);
            }
            else if (productId == CoinsManager.Unlock_Level_81_ID)
            {
                UnlockLevel(81);
            }
            else if (productId == CoinsManager.removeAdsID)
            {
                PlayerPrefs.SetInt("RemoveAds", 1);
            }
            // Reached for every paid id, including one that matches no branch and so grants
            // nothing.
            PlayerPrefs.Save();
        }

        void UnlockLevel (int level) {
            // Unlocks only ever raise the level: with Level 50, buying the level-21 unlock leaves
            // 50, while the level-81 unlock raises it to 81.
            if (PlayerPrefs.GetInt("Level") < level)
            {
                PlayerPrefs.SetInt("Level", level);
            }
        }
    }
}
