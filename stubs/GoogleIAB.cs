// Plain stand-in for Prime31's Google Play billing plug-in (GoogleIAB), written for this project: nothing is paid unless a test says so.
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;

	public GooglePurchase(string productId)
	{
		this.productId = productId;
	}

	public override string ToString()
	{
		return "GooglePurchase " + productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;

	public override string ToString()
	{
		return "GoogleSkuInfo " + productId;
	}
}

public static class GoogleIABManager
{
	public static event System.Action billingSupportedEvent;
	public static event System.Action<string> billingNotSupportedEvent;
	public static event System.Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event System.Action<string> queryInventoryFailedEvent;
	public static event System.Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event System.Action<GooglePurchase> purchaseSucceededEvent;
	public static event System.Action<string> purchaseFailedEvent;
	public static event System.Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event System.Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported()
	{
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	internal static void InventoryQueried(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}

	internal static void Purchased(string sku, bool paid)
	{
		if (paid && purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase(sku));
		if (!paid && purchaseFailedEvent != null) purchaseFailedEvent("Purchase of " + sku + " failed: no payment was made");
	}

	internal static void Consumed(string sku, bool owned)
	{
		if (owned && consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(new GooglePurchase(sku));
		if (!owned && consumePurchaseFailedEvent != null) consumePurchaseFailedEvent("Consume of " + sku + " failed: item not owned");
	}
}

public static class GoogleIAB
{
	// Products paid for; only a test can add one.
	static readonly List<string> owned = new List<string>();

	public static void markBoughtForTest(string sku)
	{
		owned.Add(sku);
	}

	/// <summary>
	/// Ignores the key and always reports billing as supported at once, while the plug-in asks
	/// Google Play and may raise billingNotSupportedEvent.
	/// </summary>
	public static void init(string publicKey)
	{
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		List<GooglePurchase> purchases = owned.ConvertAll(sku => new GooglePurchase(sku));
		List<GoogleSkuInfo> infos = new List<string>(skus).ConvertAll(sku => new GoogleSkuInfo { productId = sku });
		GoogleIABManager.InventoryQueried(purchases, infos);
	}

	/// <summary>
	/// Succeeds only for products added by markBoughtForTest and answers at once, while the plug-in
	/// opens the Google Play purchase flow.
	/// </summary>
	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.Purchased(sku, owned.Contains(sku));
	}

	public static void consumeProduct(string sku)
	{
		GoogleIABManager.Consumed(sku, owned.Remove(sku));
	}
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			System.Collections.IEnumerable items = obj as System.Collections.IEnumerable;
			if (items == null || obj is string)
			{
				System.Console.WriteLine(obj);
				return;
			}
			foreach (object item in items)
				System.Console.WriteLine(item);
		}
	}
}
