using UnityEngine; 
/// <summary>
/// Script to show Shop Items.
/// </summary>
public class ShopPanel : MonoBehaviour
{
 
	/// <summary>
	/// The background shop object.
	/// </summary>
	[Header("ShopButtons")]
	public Transform bgShopObject;
    /// <summary>
    /// The gold object.
    /// </summary>
    public Transform goldObject, coinObject, fueltankObject, trucksObject;
	/// <summary>
	/// The gold shop.
	/// </summary>
	[Header("ShopObjects")]
	public GameObject goldShop;
	/// <summary>
	/// The coin shop.
	/// </summary>
	public GameObject coinShop;
	/// <summary>
	/// The fuel tank shop.
	/// </summary>
	public GameObject fuelTankShop;
	/// <summary>
	/// The trucks shop.
	/// </summary>
	public GameObject trucksShop;

	/// <summary>
	/// Golds click.
	/// </summary>
	public void goldClick()
	{
		MainBaseManager.instance.ClickSound();
		// Each SetAsLastSibling moves the object to the end of the sibling list, which draws it on
		// top. The order is: the other tabs, then the background, then the chosen tab last, so the
		// selected tab sits above the background and the rest sit below it.
		coinObject.SetAsLastSibling();
		fueltankObject.SetAsLastSibling();
		trucksObject.SetAsLastSibling();
		bgShopObject.SetAsLastSibling();
		goldObject.SetAsLastSibling();
		// Exactly one of the four shop panels is left active.
		fuelTankShop.SetActive(false);
		trucksShop.SetActive(false);
		coinShop.SetActive(false);
		goldShop.SetActive(true);
	}

	/// <summary>
	/// Coins click.
	/// </summary>
	public void coinClick()
	{
		// Same layering as goldClick, with the coin tab drawn last.
		MainBaseManager.instance.ClickSound();
		fueltankObject.SetAsLastSibling();
		trucksObject.SetAsLastSibling();
		goldObject.SetAsLastSibling();
		bgShopObject.SetAsLastSibling();
		coinObject.SetAsLastSibling();
		fuelTankShop.SetActive(false);
		trucksShop.SetActive(false);
		coinShop.SetActive(true);
		goldShop.SetActive(false); 
	}

	/// <summary>
	/// Fuels the tanks click.
	/// </summary>
	public void fuelTanksClick()
	{
		// Same layering, with the fuel tank tab on top.
		MainBaseManager.instance.ClickSound();
		coinObject.SetAsLastSibling();
		trucksObject.SetAsLastSibling();
		goldObject.SetAsLastSibling();
		bgShopObject.SetAsLastSibling();
		fueltankObject.SetAsLastSibling();
		fuelTankShop.SetActive(true);
		trucksShop.SetActive(false);
		coinShop.SetActive(false);
		goldShop.SetActive(false);
	}

	/// <summary>
	/// Trucks click.
	/// </summary>
	public void trucksClick()
	{

		// Same layering, with the trucks tab on top.
		MainBaseManager.instance.ClickSound();
		coinObject.SetAsLastSibling();
		fueltankObject.SetAsLastSibling();
		goldObject.SetAsLastSibling();
		bgShopObject.SetAsLastSibling();
		trucksObject.SetAsLastSibling();
		fuelTankShop.SetActive(false);
		trucksShop.SetActive(true);
		coinShop.SetActive(false);
		goldShop.SetActive(false);

	}

	/// <summary>
	/// Backs the shop click.
	/// </summary>
	public void backShopClick()
	{ 
		// alertOpen counts open overlays. Each close must decrement it once, to balance the
		// increment made when the panel was opened.
		MainBaseManager.alertOpen--;
		MainBaseManager.instance.ClickSound();
		MyExtension.Close(MainBaseManager.instance.shopPanel, "Close", false);
	}
}
