using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Script to Purchase Trucks.
/// </summary>
public class TrucksPanel : MonoBehaviour
{
	/// <summary>
	/// The gold value text.
	/// </summary>
	public Text[] goldValueText;

	/// <summary>
	/// The best deal gold earn text.
	/// </summary>
	public Text bestDealGoldEarnText;

	/// <summary>
	/// The best deal gold purchase value text.
	/// </summary>
	public Text bestDealGoldPurchaseValueText;

	/// <summary>
	/// The purchased.
	/// </summary>
	public RawImage[] purchased;

	/// <summary>
	/// Is truck purchased or not.
	/// </summary>
	public int[] isPurchase;
	/// <summary>
	/// The gold value.
	/// </summary>
	public int[] goldValue;
	 
	// Use this for initialization
	void Start()
	{
		//initializing Purchase array
		isPurchase = new int[purchased.Length + 1];
		//initializing Gold array
		goldValue = new int[goldValueText.Length + 1];

		//Grabbing Gold from DB
		for (int i = 0; i <= goldValueText.Length; i++)
		{
			// Trucks are 1-based, and slot 0 is also read, so both arrays have one extra entry.
			// Label i - 1 shows truck i.
			goldValue[i] = Int32.Parse(ExistingDBScript.Instance.GetShop_Trucks(1, i));
		}
		//setting Gold Values
		for (int i = 1; i <= goldValueText.Length; i++)
		{
			goldValueText[i - 1].text = goldValue[i].ToString();
		}
		//Grabbing Purchased value from DB
		for (int i = 0; i <= purchased.Length; i++)
		{
			// In GetShop_Trucks(2, n), 0 means not owned. Any other value marks the truck as owned
			// and shows its purchased badge.
			isPurchase[i] = Int32.Parse(ExistingDBScript.Instance.GetShop_Trucks(2, i));
		}
		//setting Purchase Values
		for (int i = 0; i < purchased.Length; i++)
		{
			if (isPurchase[i + 1].Equals(0))
			{
				purchased[i].enabled = false;
			}
			else
			{
				purchased[i].enabled = true;
			}
		}
		//Grabing Best Deal Gold from DB
		bestDealGoldEarnText.text = ExistingDBScript.Instance.GetShop_GoldInfo(1, 7);

		//setting Best Deal Gold Price
		if (GameBillingManagerExample.goldPrice.Count > 0)
		{
			// Index 6 is the seventh gold pack, the same one as GetShop_GoldInfo(1, 7).
			bestDealGoldPurchaseValueText.text =  GameBillingManagerExample.goldPrice[6].ToString();
		} else {
			bestDealGoldPurchaseValueText.text = "$ " + ExistingDBScript.Instance.GetShop_GoldInfo(2, 7);
		} 
	}

	/// <summary>
	/// Purchase click.
	/// </summary>
	/// <param name="truckItem">Truck item.</param>
	public void truckPurchaseClick(int truckItem)
	{
		MainBaseManager.instance.ClickSound();
		//Successfully purchased
		if (getGolds() >= goldValue[truckItem] && isPurchase[truckItem].Equals(0))
		{
			SuccessfullPurchaseTruck(truckItem, goldValue[truckItem]);
		}
		//insufficient gold
		else if (isPurchase[truckItem].Equals(0))
		{
			MainBaseManager.instance.shopPanel.goldClick();
		}
	}

	/// <summary>
	/// Successfully the purchase truck.
	/// </summary>
	/// <param name="earnTruck">Earn truck.</param>
	/// <param name="goldMinus">Gold minus.</param>
	public void SuccessfullPurchaseTruck(int earnTruck, int goldMinus)
	{
		MainBaseManager.instance.messagePanel.OpenAlert("You have Successfully Purchase Truck !");
		ExistingDBScript.Instance.totalGold -= goldMinus;
		ExistingDBScript.Instance.Challenge_Count(6, goldMinus);
		// Trucks persist user data right away, unlike the coin and fuel purchases.
		ExistingDBScript.Instance.UpdateUserData();
		MainBaseManager.instance.headerPanel.goldTxt.text = ExistingDBScript.Instance.totalGold.ToString();
		ExistingDBScript.Instance.UpdateTruckPurchase(earnTruck);
		// The local flag is updated so that the badge refresh below and further clicks see the
		// truck as owned without rereading the database.
		isPurchase[earnTruck] = 1;
		for (int i = 1; i <= purchased.Length; i++)
		{
			if (isPurchase[i].Equals(0))
			{
				purchased[i - 1].enabled = false;
			}
			else
			{
				purchased[i - 1].enabled = true;
			}
		}

		//Analytics
		GoogleMobileAdsDemoScript.Instance.LogEvent("Purchase", "Clicked", "Truck_" + earnTruck, 1);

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
