using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Script to purchase Golds.
/// </summary>
public class GoldPanel : MonoBehaviour
{
	/// <summary>
	/// The gold text.
	/// </summary>
	public Text[] goldText;
	/// <summary>
	/// The gold price text.
	/// </summary>
	public Text[] goldPriceText;
	/// <summary>
	/// The earn gold.
	/// </summary>
	int[] earnGold;
	/// <summary>
	/// The currnet purchase gold.
	/// </summary>
	int currentGoldPurchase;
	 
	// Use this for initialization
	void Start()
	{
		//initializing gold
		earnGold = new int[goldText.Length];
		//Grabbing gold from DB
		for (int i = 0; i < goldText.Length; i++)
		{
			// GetShop_GoldInfo(1, n) gives gold amounts and (2, n) prices, 1-based. Slot 7 is also
			// read by TrucksPanel as the best deal.
			earnGold[i] = Int32.Parse(ExistingDBScript.Instance.GetShop_GoldInfo(1, i + 1));
		}

		//setting gold price
		if (GameBillingManagerExample.goldPrice.Count.Equals(0))
		{ 
			//setting gold price from DB
			for (int i = 0; i < goldText.Length; i++)
			{
				// The list is static, so it is filled once per run. Later panels and TrucksPanel
				// reuse it rather than the database prices.
				GameBillingManagerExample.goldPrice.Add(ExistingDBScript.Instance.GetShop_GoldInfo(2, i + 1));
			}
			for (int i = 0; i < goldPriceText.Length; i++)
			{
				// Database prices are bare numbers, so a dollar sign is added here. The else
				// branch shows list entries as stored, without adding the sign.
				goldPriceText[i].text = "$ " + GameBillingManagerExample.goldPrice[i];
			}
		}
		else
		{
			for (int i = 0; i < goldPriceText.Length; i++)
			{
				goldPriceText[i].text = GameBillingManagerExample.goldPrice[i].ToString();
			}
		}


	
		//setting earn gold
		for (int i = 0; i < goldText.Length; i++)
			{ 
				goldText[i].text = earnGold[i].ToString();
			}
	}

	/// <summary>
	/// Purchase click.
	/// </summary>
	/// <param name="goldItem">Gold item.</param>
	public void goldPurchaseClick(int goldItem)
	{

		MainBaseManager.instance.ClickSound();
		// The index is stored because the billing result arrives later in SuccessfullPurchaseGold,
		// which reads it. A new click before that overwrites it.
		currentGoldPurchase = goldItem - 1;

		//gold 10 click
		if (goldItem.Equals(1))
		{ 
			// Product ids map one-to-one to items 1-7. Their order must match earnGold and the
			// price list.
			GameBillingManagerExample.purchase("com.maddrift.gold10"); 
		}
		//gold 25 click
		else if (goldItem.Equals(2))
		{  
			GameBillingManagerExample.purchase("com.maddrift.gold25");
		}
		//gold 75 click
		else if (goldItem.Equals(3))
		{
			GameBillingManagerExample.purchase("com.maddrift.gold75");
		}
		//gold 200 click
		else if (goldItem.Equals(4))
		{ 
			GameBillingManagerExample.purchase("com.maddrift.gold200");
		}
		//gold 500 click
		else if (goldItem.Equals(5))
		{
			GameBillingManagerExample.purchase("com.maddrift.gold500");
		}
		//gold 1500 click
		else if (goldItem.Equals(6))
		{
			GameBillingManagerExample.purchase("com.maddrift.gold1500");
			
		}
		//gold 4000 click
		else if (goldItem.Equals(7))
		{
			GameBillingManagerExample.purchase("com.maddrift.gold4000");
		}  
	}

	/// <summary>
	/// Successfull the purchase gold.
	/// </summary>
	public void SuccessfullPurchaseGold()
	{ 
		// Gold comes only from a completed store purchase. Nothing is deducted here.
		MainBaseManager.instance.messagePanel.OpenAlert("You have Successfully Purchase " + earnGold[currentGoldPurchase] + " Gold !");
		MainBaseManager.instance.headerPanel.SetGold(earnGold[currentGoldPurchase]);

		//Analytics
		GoogleMobileAdsDemoScript.Instance.LogEvent("Purchase", "Clicked", "Gold_" + earnGold[currentGoldPurchase], 1);
	}
}
