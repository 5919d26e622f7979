/*
 * Maps product ids set in the Inspector to their effect and price. BuyComplete grants a purchase,
 * either removing ads or removing ads and unlocking all levels. GetPurchasePrice returns the
 * configured price, or 0 for an unknown id.
 */
using UnityEngine;

public class PurchaseManager : MonoBehaviour
{
	[Header("purchase goods")]
	public string purchaseName;
	public float purchasePrice;
	public string iosPurchaseName;
	public float iosPuchasePrice;

	[Header("unlock level")]
	public string unlockPurchaseName;
	public float unlockPurchasePrice;


	//单例
	public static PurchaseManager Instance { get; private set; }
	void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	//购买成功
	public void BuyComplete(string sku)
	{
		// Either platform's remove-ads id takes this branch. It is tested first, so an id that
		// also matches the unlock entry only removes ads. Ids that match nothing do nothing.
		if(sku.Equals(purchaseName) || sku.Equals(iosPurchaseName))
		{
			SDKManager.Instance.RemoveAds();
		}
		else if(sku.Equals(unlockPurchaseName))
		{
			SDKManager.Instance.RemoveAds();
			StoreManager.Instance.UnlockAllLevel();
		}
	}

	public float GetPurchasePrice(string sku)
	{
		if(sku.Equals(purchaseName))
		{
			return purchasePrice;
		}
		else if(sku.Equals(iosPurchaseName))
		{
			return iosPuchasePrice;
		}
		else if(sku.Equals(unlockPurchaseName))
		{
			return unlockPurchasePrice;
		}
		else
		{

		}

		// Unknown ids are priced at 0.
		return 0;
	}

}
