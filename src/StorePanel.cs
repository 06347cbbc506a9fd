/*
 * Runs the shop panel. It shows the coin balance and power-up counts and refreshes them every
 * frame, starts real-money purchases by product ID, and trades coins for power-ups. Coins are kept
 * in the PlayerPrefs Coin key while power-up counts are kept in GlobalValues, so each upgrade
 * purchase saves both.
 */
using UnityEngine;
using Stores;
using UnityEngine.UI;

public class StorePanel : MonoBehaviour {

    public GameObject Upgrade_Store;
    public Text TotalCoins;

    public Text mushroom_qty;
    public Text flower_qty;
    public Text shield_qty;
    public Text brick_qty;
    int coins;
    
    void Start()
    {
        GlobalValues.LoadData();
    }
    /// <summary>
    /// Reloads saved counts each time the panel is shown, so changes made elsewhere while it was
    /// hidden appear; Update then redraws the labels.
    /// </summary>
    private void OnEnable()
    {
        GetCoins();
        Upgrade_Store.SetActive(true);
        GlobalValues.LoadData();        
    }

    void GetCoins()
    {
        coins = PlayerPrefs.GetInt("Coin");
        TotalCoins.text = coins.ToString();
        mushroom_qty.text = "Total : " + GlobalValues.mushrooms.ToString();
        flower_qty.text = "Total : " + GlobalValues.flowers.ToString();
        shield_qty.text = "Total : " + GlobalValues.shields.ToString();
        brick_qty.text = "Total : " + GlobalValues.unhide_bricks.ToString();
    }

    public void OnCoins_Close()
    {
        Upgrade_Store.SetActive(true);
    }

    public void OnClose()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Types 0 to 3 index the coin packs in InAppIDs, 4 to 7 the level unlocks and 8 remove ads;
    /// any other value does nothing. This method only starts the purchase, and nothing in it adds
    /// coins.
    /// </summary>
    public void OnBuyFromMarket(int purchase_type)
    {
        switch(purchase_type)
        {
            case 0:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.InAppIDs[purchase_type]);
                break;
            case 1:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.InAppIDs[purchase_type]);
                break;
            case 2:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.InAppIDs[purchase_type]);
                break;
            case 3:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.InAppIDs[purchase_type]);
                break;
            case 4:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.Unlock_Level_21_ID);
                break;
            case 5:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.Unlock_Level_41_ID);
                break;
            case 6:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.Unlock_Level_61_ID);
                break;
            case 7:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.Unlock_Level_81_ID);
                break;
            case 8:
                UnityInAppsIntegration.THIS.PurchaseThisProduct(CoinsManager.removeAdsID);
                break;
        }
    }

    /// <summary>
    /// Reads the balance fresh from PlayerPrefs rather than the cached field, and charges only when
    /// the balance covers the price; otherwise nothing changes. Prices are mushroom 150, flower
    /// 250, shield 200 and brick 300.
    /// </summary>
    public void OnBuyUpgrade(int type)
    {
        int coins = PlayerPrefs.GetInt("Coin");
        switch (type)
        {
            case 0:
                if(coins >= 150)
                {
                    GlobalValues.mushrooms++;
                    GlobalValues.SaveData();
                    coins -= 150;
                    PlayerPrefs.SetInt("Coin", coins);
                    PlayerPrefs.Save();
                }
                break;
            case 1:
                if (coins >= 250)
                {
                    GlobalValues.flowers++;
                    GlobalValues.SaveData();
                    coins -= 250;
                    PlayerPrefs.SetInt("Coin", coins);
                    PlayerPrefs.Save();
                }
                break;
            case 2:
                if (coins >= 200)
                {
                    GlobalValues.shields++;
                    GlobalValues.SaveData();
                    coins -= 200;
                    PlayerPrefs.SetInt("Coin", coins);
                    PlayerPrefs.Save();
                }
                break;
            case 3:
                if (coins >= 300)
                {
                    GlobalValues.unhide_bricks++;
                    GlobalValues.SaveData();
                    coins -= 300;
                    PlayerPrefs.SetInt("Coin", coins);
                    PlayerPrefs.Save();
                }
                break;
            case 4:
                // The bundle adds one of each power-up for 600 coins, compared with 900 when
                // bought singly (150 + 250 + 200 + 300 = 900).
                if (coins >= 600)
                {
                    GlobalValues.mushrooms++;
                    GlobalValues.flowers++;
                    GlobalValues.shields++;
                    GlobalValues.unhide_bricks++;
                    GlobalValues.SaveData();
                    coins -= 600;
                    PlayerPrefs.SetInt("Coin", coins);
                    PlayerPrefs.Save();
                }
                break;
            // Type 5 and any other value leave coins and counts untouched.
            case 5:
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Polling every frame keeps the labels current after purchases, since the upgrade and purchase
    /// handlers do not redraw them.
    /// </summary>
    void Update ()
    {
        GetCoins();
    }
}
