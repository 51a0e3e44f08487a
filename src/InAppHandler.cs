/*
 * Wraps Google Play in-app billing for ad removal, a continue item and five cash packs. Static
 * initialize starts the billing plugin once per run; the instance survives scene loads and listens
 * to plugin events while enabled. Query results and purchases are routed by product id. Ad removal
 * sets areAdsDisabled and raises AdStatusRecieved. Continue and cash items are consumed so they
 * can be bought again, with cash added through PreferenceManager and announced by CashPurchased.
 * Static Purchase_ methods start purchases whose outcomes arrive only through these events.
 */
using UnityEngine;
using System.Collections.Generic;
using Prime31;

public class InAppHandler : MonoBehaviour
{
	/// <summary>
	/// Static, so calls from any scene, including the shop screen's Start, initialize the plugin
	/// only once per process.
	/// </summary>
	private static bool initialized = false;
		
	private const string InAppID_AdRemoval = "aa.noad";
	private const string InAppID_Continue = "aa.continue";
	private const string InAppID_Cash1 = "aa0001";
    private const string InAppID_Cash2 = "aa0002";
    private const string InAppID_Cash3 = "aa0003";
    private const string InAppID_Cash4 = "aa0004";
    private const string InAppID_Cash5 = "aa0005";

    /// <summary>
    /// Cash granted per pack, matched by number to the InAppID_Cash constants above.
    /// </summary>
    private const int Cash1 = 1000;
    private const int Cash2 = 5500;
    private const int Cash3 = 12000;
    private const int Cash4 = 26000;
    private const int Cash5 = 49000;
	
	/// <summary>
	/// Raised with true when ad removal is owned or bought, and with false after an inventory
	/// result or failure while ads are still enabled.
	/// </summary>
	public static event System.Action<bool> AdStatusRecieved;
    public static event System.Action<int> CashPurchased;
    public static event System.Action ContinuePurchased;
    /// <summary>
    /// Once set true it stays true for the rest of the run; nothing here clears it.
    /// </summary>
    public static bool areAdsDisabled = false;
	/// <summary>
	/// doneInit lets the first pause callback pass silently; shownOnce alternates so resume content
	/// appears on every other resume.
	/// </summary>
	private bool doneInit;
	private bool shownOnce;
	public void Start() {
		// Passing the component keeps its whole GameObject alive across scene loads, so the event
		// subscriptions persist.
		DontDestroyOnLoad(this);
		initialize();
	}
	
	public static void initialize() {
		if(!initialized) {
			var key = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
			
			GoogleIAB.init(key);
			Debug.Log("after init");
			initialized = true;
		} else {
			Debug.Log("InApp Already initialized.");
		}
	}
	
	
	
	/// <summary>
	/// Subscribing here and removing the same handlers in OnDisable stops a disabled instance from
	/// getting callbacks and prevents double handlers when re-enabled.
	/// </summary>
	void OnEnable()
	{	
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	private void AdStatus(bool status) {
		print("Ad Status = "+ status);
	}
	
	void OnDisable()
	{	
		// Remove all event handlers
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	void billingSupportedEvent()
	{
		Debug.Log( "billingSupportedEvent" );
		// The first inventory query asks about ad removal alone.
		var skus = new string[] { InAppID_AdRemoval };
		GoogleIAB.queryInventory( skus );
	}

	void billingNotSupportedEvent( string error )
	{
		Debug.Log( "billingNotSupportedEvent: " + error );
	}

	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus )
	{
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		
		// Each owned purchase is routed by id; leftover consumables found here are consumed and
		// credited just as a fresh purchase would be.
		for(int i = 0; i < purchases.Count; i++) {
			GooglePurchase p = purchases[i];
			if(p.productId.Equals(InAppID_AdRemoval)) {
				AdStatusRecieved(true);
                areAdsDisabled = true;
			} else if(p.productId.Equals(InAppID_Continue)) {
				GoogleIAB.consumeProduct(InAppID_Continue);
                ContinuePurchased();
			} else if(p.productId.Equals(InAppID_Cash1)) {
				GoogleIAB.consumeProduct(InAppID_Cash1);
                PreferenceManager.addCash(Cash1);
				CashPurchased(Cash1);
            } else if (p.productId.Equals(InAppID_Cash2)) {
                GoogleIAB.consumeProduct(InAppID_Cash2);
                PreferenceManager.addCash(Cash2);
                CashPurchased(Cash2);
            } else if (p.productId.Equals(InAppID_Cash3)) {
                GoogleIAB.consumeProduct(InAppID_Cash3);
                PreferenceManager.addCash(Cash3);
                CashPurchased(Cash3);
            } else if (p.productId.Equals(InAppID_Cash4)) {
                GoogleIAB.consumeProduct(InAppID_Cash4);
                PreferenceManager.addCash(Cash4);
                CashPurchased(Cash4);
            } else if (p.productId.Equals(InAppID_Cash5)) {
                GoogleIAB.consumeProduct(InAppID_Cash5);
                PreferenceManager.addCash(Cash5);
                CashPurchased(Cash5);
            }
        }
		// Tells listeners ads stay on unless ad removal has been seen at any point this run.
		if(!areAdsDisabled) {
			AdStatusRecieved(false);
		}
	}

	void queryInventoryFailedEvent( string error )
	{
		Debug.Log( "queryInventoryFailedEvent: " + error );
		// A failed query still reports ads enabled, unless ad removal was already recorded, so
		// listeners are not left waiting.
		if(!areAdsDisabled) {
			AdStatusRecieved(false);
		}
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}

	/// <summary>
	/// Same routing as the inventory loop, for a single new purchase; consumption is requested
	/// before crediting, and the consume result is only logged.
	/// </summary>
	void purchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		if(purchase.productId.Equals(InAppID_AdRemoval)) {
			AdStatusRecieved(true);
			areAdsDisabled = true;
		} else if(purchase.productId.Equals(InAppID_Continue)) {
			GoogleIAB.consumeProduct(InAppID_Continue);
			ContinuePurchased();
		} else if(purchase.productId.Equals(InAppID_Cash1)) {
			GoogleIAB.consumeProduct(InAppID_Cash1);
            PreferenceManager.addCash(Cash1);
            CashPurchased (Cash1);
        } else if (purchase.productId.Equals(InAppID_Cash2)) {
            GoogleIAB.consumeProduct(InAppID_Cash2);
            PreferenceManager.addCash(Cash2);
            CashPurchased(Cash2);
        } else if (purchase.productId.Equals(InAppID_Cash3)) {
            GoogleIAB.consumeProduct(InAppID_Cash3);
            PreferenceManager.addCash(Cash3);
            CashPurchased(Cash3);
        } else if (purchase.productId.Equals(InAppID_Cash4)) {
            GoogleIAB.consumeProduct(InAppID_Cash4);
            PreferenceManager.addCash(Cash4);
            CashPurchased(Cash4);
        } else if (purchase.productId.Equals(InAppID_Cash5)) {
            GoogleIAB.consumeProduct(InAppID_Cash5);
            PreferenceManager.addCash(Cash5);
            CashPurchased(Cash5);
        }
	}
	
	void purchaseFailedEvent( string error )
	{
		Debug.Log( "purchaseFailedEvent: " + error );
		// An already-owned error means a purchase is still held by the store, so a wider inventory
		// query is sent and queryInventorySucceededEvent handles whatever comes back.
		if(error.Contains("Item Already Owned")) {
			Debug.Log("Item Already Owned, now querying");

            var skus = new string[] { InAppID_AdRemoval , InAppID_Cash1 , InAppID_Cash2 , InAppID_Cash3 , InAppID_Continue };
			GoogleIAB.queryInventory( skus );
		}
	}
	
	void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}

	void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}

	

	
	/// <summary>
	/// Starts the store flow; the result arrives only through purchaseSucceededEvent or
	/// purchaseFailedEvent.
	/// </summary>
	public static void Purchase_AdRemoval() {
		Debug.Log("Purchasing ad removal");
        GoogleIAB.purchaseProduct(InAppID_AdRemoval);
	}
	
	public static void Purchase_Continue() {
        GoogleIAB.purchaseProduct(InAppID_Continue);
	}
	
	public static void Purchase_Cash1()	{
        GoogleIAB.purchaseProduct(InAppID_Cash1);
	}

    public static void Purchase_Cash2()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash2);
    }

    public static void Purchase_Cash3()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash3);
    }

    public static void Purchase_Cash4()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash4);
    }
    public static void Purchase_Cash5()
    {
        GoogleIAB.purchaseProduct(InAppID_Cash5);
    }

    /// <summary>
    /// The first call only sets doneInit; pauses after that do nothing. On resumes, "game_resume"
    /// content is shown on the first, skipped on the second, shown on the third and so on, as
    /// shownOnce flips each time.
    /// </summary>
    void OnApplicationPause(bool pauseStatus) {	
		if(!doneInit) {
			doneInit = true;
		} else if(!pauseStatus) {//means app is resuming
			if(!shownOnce) {
				shownOnce = true;
				Constant.ShowPHContent("game_resume");
			}else {
				shownOnce = false;
			}
			
			print("On Resume");
		}
	}

}
