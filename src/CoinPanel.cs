using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Script to purchase Coins.
/// </summary>
public class CoinPanel : MonoBehaviour
{
    /// <summary>
    /// everytime is shown once the double-coins offer has been bought; activefor24 is shown while
    /// it is still on offer. Exactly one of the two is active.
    /// </summary>
    public GameObject everytime, activefor24;
	/// <summary>
	/// The coin earn text.
	/// </summary>
	public Text[] coinEarnText;
	/// <summary>
	/// The gold value text.
	/// </summary>
	public Text[] goldValueText;
	/// <summary>
	/// The earn coins.
	/// </summary>
	int[] earnCoins;
	/// <summary>
	/// The gold value.
	/// </summary>
	int[] goldValue;
    bool isPurchaseActivefor24=false;

	 
    // Use this for initialization
    void Start()
    {
		// A stored value of 0 (also the default when the key was never set) means the offer is
		// still available. Buying it stores 3, which hides it on later starts.
		if (PlayerPrefs.GetInt("DayCounterForDoubleCoins").Equals(0))
        {
            everytime.SetActive(false);
            activefor24.SetActive(true);
        }
        else
        {
            everytime.SetActive(true);
            activefor24.SetActive(false);
        }

		//initializing Coins
		earnCoins = new int[coinEarnText.Length];
		//initializing Gold Value
		goldValue = new int[goldValueText.Length];
		
		//Grabbing Coins from DB
		for (int i = 0; i < coinEarnText.Length; i++)
		{ 
			// GetShop_Coin(1, n) holds coin amounts and (2, n) gold prices, both 1-based.
			// Int32.Parse throws if the stored text is not a whole number, which stops the panel's
			// Start.
			earnCoins[i] =Int32.Parse(ExistingDBScript.Instance.GetShop_Coin(1,i+1));
		}
		//Grabbing Gold Values from DB
		for (int i = 0; i < goldValueText.Length; i++)
		{
			goldValue[i] = Int32.Parse(ExistingDBScript.Instance.GetShop_Coin(2, i + 1));
		}
		//setting earn Coins
		for (int i = 0; i < coinEarnText.Length; i++)
			{
				// Slot 1 (the second item) is the double-coins offer, whose amount is the player's
				// current total rather than a fixed value, so its label is left as set in the
				// scene.
				if (i==1)
                
                continue;
				coinEarnText[i].text = earnCoins[i].ToString();
			}
		//setting Gold Values
		for (int i = 0; i < goldValueText.Length; i++)
		{
			goldValueText[i].text = goldValue[i].ToString();
		}
    }

	/// <summary>
	/// Purchase click.
	/// </summary>
	/// <param name="coinItem">Coin item.</param>
	public void coinPurchaseClick(int coinItem)
	{
		MainBaseManager.instance.ClickSound();

		//Click Coin1
		if (coinItem.Equals(1))
		{
			// Every branch maps item n to array slot n - 1. A shortfall opens the gold shop
			// instead of buying.
			if (getGolds() >= goldValue[coinItem-1])
			{
				SuccessfullPurchaseCoin(earnCoins[coinItem - 1], goldValue[coinItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			}
        }
        //Click Coin2
        else if (coinItem.Equals(2))
        {
            if (getGolds() >= goldValue[coinItem - 1])
            {
                // The double-coins item grants as many coins as the player already holds. For
                // example, with 500 coins the player ends with 1000.
                // This flag is read and cleared in SuccessfullPurchaseCoin, and it must be set
                // before that call.
                isPurchaseActivefor24 = true;
                SuccessfullPurchaseCoin(ExistingDBScript.Instance.totalCoins, goldValue[coinItem - 1]);
            }
            else
            {
                MainBaseManager.instance.shopPanel.goldClick();
            }
        }
        //click coin3
        else if (coinItem.Equals(3))
		{
			if (getGolds() >= goldValue[coinItem - 1])
			{
				SuccessfullPurchaseCoin(earnCoins[coinItem - 1], goldValue[coinItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();

			}
		}
        //click coin 4
        else if (coinItem.Equals(4))
		{
			if (getGolds() >= goldValue[coinItem - 1])
			{
				SuccessfullPurchaseCoin(earnCoins[coinItem - 1], goldValue[coinItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			} 
		}
        //click Coin5
        else if (coinItem.Equals(5))
		{
			if (getGolds() >= goldValue[coinItem - 1])
			{
				SuccessfullPurchaseCoin(earnCoins[coinItem - 1], goldValue[coinItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
 
			}

		}
        //click coin6
        else if (coinItem.Equals(6))
		{
			if (getGolds() >= goldValue[coinItem - 1])
			{
				SuccessfullPurchaseCoin(earnCoins[coinItem - 1], goldValue[coinItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			}
		}
        //click coin7
        else if (coinItem.Equals(7))
		{
			if (getGolds() >= goldValue[coinItem - 1])
			{
				SuccessfullPurchaseCoin(earnCoins[coinItem - 1], goldValue[coinItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			}
		}
		//click coin8
		else if (coinItem.Equals(8))
		{
			if (getGolds() >= goldValue[coinItem - 1])
			{
				SuccessfullPurchaseCoin(earnCoins[coinItem - 1], goldValue[coinItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			}
		}
	}

	/// <summary>
	/// Successfull the purchase coin.
	/// </summary>
	/// <param name="earnCoin">Earn coin.</param>
	/// <param name="goldMinus">Gold Minus.</param>
	public void SuccessfullPurchaseCoin(int earnCoin, int goldMinus)
	{
		MainBaseManager.instance.messagePanel.OpenAlert("You have Successfully Purchase " + earnCoin + " Coin !");
		// Gold is deducted here with no lower bound. The caller's GetGold check is the only guard.
		ExistingDBScript.Instance.totalGold -= goldMinus;
		ExistingDBScript.Instance.Challenge_Count(6, goldMinus); 
		// The header text is written directly because only totalGold changed. The coins themselves
		// are added through SetCoin.
		MainBaseManager.instance.headerPanel.goldTxt.text = ExistingDBScript.Instance.totalGold.ToString();
		MainBaseManager.instance.headerPanel.SetCoin(earnCoin);

		//Analytics
		GoogleMobileAdsDemoScript.Instance.LogEvent("Purchase", "Clicked", "Coin_" + earnCoin, 1);

       
        // Only the double-coins purchase sets this flag. Clearing it keeps later normal purchases
        // from touching the offer state again.
        if (isPurchaseActivefor24)
        {
            everytime.SetActive(true);
            activefor24.SetActive(false);
            PlayerPrefs.SetInt("DayCounterForDoubleCoins", 3);
            isPurchaseActivefor24 = false;
        }
	}

	/// <summary>
	/// Gets the golds.
	/// </summary>
	/// <returns>The golds.</returns>
	int getGolds()
	{
		return MainBaseManager.instance.headerPanel.GetGold();
	}
}
