using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Script to purchase Fuels.
/// </summary>
public class FuelPanel : MonoBehaviour
{
	/// <summary>
	/// The fuel tank earn text.
	/// </summary>
	public Text[] fuelTankEarnText;
	/// <summary>
	/// The gold value text.
	/// </summary>
	public Text[] goldValueText;
	/// <summary>
	/// The earn fuel tanks.
	/// </summary>
	int[] earnFuelTanks;
	/// <summary>
	/// The gold value.
	/// </summary>
	int[] goldValue;

	 
	// Use this for initialization
	void Start()
	{
		//initializing fuel
		earnFuelTanks = new int[fuelTankEarnText.Length];
		//initializing gold value
		goldValue = new int[goldValueText.Length];
		
		//Grabbing fuel from DB
		for (int i = 0; i < fuelTankEarnText.Length; i++)
		{ 
			// GetShop_FuelInfo(1, n) holds tank counts and (2, n) gold prices, indexed 1-based.
			// Unparseable text throws and aborts Start.
			earnFuelTanks[i] =Int32.Parse(ExistingDBScript.Instance.GetShop_FuelInfo(1,i+1));
		}
		//Grabbing gold Values from DB
		for (int i = 0; i < goldValueText.Length; i++)
		{
			goldValue[i] = Int32.Parse(ExistingDBScript.Instance.GetShop_FuelInfo(2, i + 1));
		}
		//setting earn fuel
		for (int i = 0; i < fuelTankEarnText.Length; i++)
			{  
				fuelTankEarnText[i].text = earnFuelTanks[i].ToString();
			}
		//setting gold Values
		for (int i = 0; i < goldValueText.Length; i++)
		{
			goldValueText[i].text = goldValue[i].ToString();
		}
	}

	/// <summary>
	/// Purchase click.
	/// </summary>
	/// <param name="fuelItem">Fuel item.</param>
	public void fuelPurchaseClick(int fuelItem)
	{
		MainBaseManager.instance.ClickSound();
		//Click Fuel1
		if (fuelItem.Equals(1))
		{
			// Fuel item n uses array slot n - 1 for both the amount and the price. Values outside
			// 1-6 do nothing, and so does a value beyond the array lengths.
			if (getGolds() >= goldValue[fuelItem - 1])
			{
				SuccessfullPurchaseFuel(earnFuelTanks[fuelItem - 1], goldValue[fuelItem - 1]);
			}
			else
			{
				// Not enough gold sends the player to the gold tab so they can buy more.
				MainBaseManager.instance.shopPanel.goldClick();
			}
		} 
		//Click Fuel2
		else if (fuelItem.Equals(2))
		{
			if (getGolds() >= goldValue[fuelItem - 1])
			{
				SuccessfullPurchaseFuel(earnFuelTanks[fuelItem - 1], goldValue[fuelItem - 1]);

			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			}
		}
		//Click Fuel3
		else if (fuelItem.Equals(3))
		{
			if (getGolds() >= goldValue[fuelItem - 1])
			{
				SuccessfullPurchaseFuel(earnFuelTanks[fuelItem - 1], goldValue[fuelItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			}
		}
		//Click Fuel4
		else if (fuelItem.Equals(4))
		{
			if (getGolds() >= goldValue[fuelItem - 1])
			{
				SuccessfullPurchaseFuel(earnFuelTanks[fuelItem - 1], goldValue[fuelItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			} 
		}
		//Click Fuel5
		else if (fuelItem.Equals(5))
		{
			if (getGolds() >= goldValue[fuelItem - 1])
			{
				SuccessfullPurchaseFuel(earnFuelTanks[fuelItem - 1], goldValue[fuelItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
 
			}

		}
		//Click Fuel6
		else if (fuelItem.Equals(6))
		{
			if (getGolds() >= goldValue[fuelItem - 1])
			{
				SuccessfullPurchaseFuel(earnFuelTanks[fuelItem - 1], goldValue[fuelItem - 1]);
			}
			else
			{
				MainBaseManager.instance.shopPanel.goldClick();
			}
		} 
	}

	/// <summary>
	/// Successfull the purchase fuel.
	/// </summary>
	/// <param name="earnFuel">Earn fuel.</param>
	/// <param name="goldMinus">Gold Minus.</param>
	public void SuccessfullPurchaseFuel(int earnFuel, int goldMinus)
	{
		MainBaseManager.instance.messagePanel.OpenAlert("You have Successfully Purchase " + earnFuel + " Fuel Tank !");
		// Gold may go negative if this method is called without the GetGold check.
		ExistingDBScript.Instance.totalGold -= goldMinus;
		ExistingDBScript.Instance.Challenge_Count(6, goldMinus); 
		MainBaseManager.instance.headerPanel.goldTxt.text = ExistingDBScript.Instance.totalGold.ToString();
		// SetFuel receives the tank count just bought.
		MainBaseManager.instance.headerPanel.SetFuel(earnFuel);

		//Analytics
		GoogleMobileAdsDemoScript.Instance.LogEvent("Purchase", "Clicked", "FuelTank_" + earnFuel, 1);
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
