/*
 * Sells coin packs through Google Play billing and credits the bought coins through the game's web
 * service. A coin button passes a product id to PurchaseCoins, which raises inAppBlocker, shows a
 * progress bar, blocks input and starts the store purchase. The billing events subscribed in Start
 * then call back into the success or failure handlers. Success maps the product id to a coin
 * amount and asks WebServiceManager to add it. Failure or unsupported billing hides the progress
 * bar, unblocks input, drops the blocker and shows a popup, while the instance property and Awake
 * keep one copy alive across scene loads.
 */
using UnityEngine;
using System;


public class InAppCoinPurchaseScript : MonoBehaviour
{
    /// <summary>
    /// Backing field for instance; set by Awake in the first copy, or by the property when it has
    /// to find or create one.
    /// </summary>
    static InAppCoinPurchaseScript _instance=null;
    public static InAppCoinPurchaseScript instance
    {
        get
        {
            // Unity's overloaded bool test is also false for a destroyed object, so a destroyed
            // instance is replaced rather than returned.
            if (!_instance)
            {
                _instance = FindObjectOfType(typeof(InAppCoinPurchaseScript)) as InAppCoinPurchaseScript;
                if (!_instance)
                {
                    // With no copy in the scene, a new persistent GameObject is made to host one,
                    // so callers get an instance even when none was placed.
                    GameObject obj = new GameObject ();
					obj.name = "InAppCoinPurchaseScript";
                    _instance = obj.AddComponent (typeof(InAppCoinPurchaseScript)) as InAppCoinPurchaseScript;
                    DontDestroyOnLoad (obj);
                }
            }

            return _instance;
        }
    }

    void Awake()
    {    
        // The first copy to wake claims the slot and survives scene loads; a later copy destroys
        // its own GameObject so one live copy remains.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
            {
                Destroy(gameObject);
            }
        }      
    }

    /// <summary>
    /// When set, purchases skip the store and credit 1000 coins through the web service, whatever
    /// pack was pressed.
    /// </summary>
    public bool isTesting;
    /// <summary>
    /// Screen blocker raised for a purchase; it is hidden in Start, in DeactiveInAppBlocker and by
    /// the failure handlers.
    /// </summary>
    public GameObject inAppBlocker;

    /// <summary>
    /// Store product ids for the five packs. The success handlers repeat the same text as case
    /// labels, and non-const static fields cannot be case labels, so changing an id here means
    /// changing it there too.
    /// </summary>
    static string coinPack1000InAppIdentifier = "gymsim1000";
    static string coinPack2000InAppIdentifier = "gymsim2000";
    static string coinPack4000InAppIdentifier = "gymsim4000";
    static string coinPack10000InAppIdentifier = "gymsim10000";
    static string coinPack20000InAppIdentifier = "gymsim20000";

	// Use this for initialization
	void Start ()
    {
        // Starts with the blocker hidden, then initialises billing before any handlers are
        // attached.
        GameManager.instance.Deactivate(inAppBlocker);

        string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

        GoogleIAB.init(publicKey);
        
        // The events are static, so each += here is matched by a -= in OnDisable; without that the
        // plugin would keep a delegate to this component after it is disabled or destroyed.
        GoogleIABManager.purchaseSucceededEvent += OnPurchaseSuccessfulAndroid;
        GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
        // A failed consume reports through the same handler and popup as a failed purchase.
        GoogleIABManager.consumePurchaseFailedEvent += OnPurchaseFailed;
        GoogleIABManager.billingNotSupportedEvent += OnBillingNotSupported;

    }

    void OnDisable()
    {
        GoogleIABManager.purchaseSucceededEvent -= OnPurchaseSuccessfulAndroid;
        GoogleIABManager.purchaseFailedEvent -= OnPurchaseFailed;
        GoogleIABManager.consumePurchaseFailedEvent -= OnPurchaseFailed;
        GoogleIABManager.billingNotSupportedEvent -= OnBillingNotSupported;
    }

    /// <summary>
    /// Button callbacks; each only passes its pack's product id to PurchaseCoins.
    /// </summary>
    public void ThousandCoinBtnCliked()
    {
        PurchaseCoins(coinPack1000InAppIdentifier);
    }

    public void TwoThousandCoinBtnClicked()
    {
        PurchaseCoins(coinPack2000InAppIdentifier);
    }

    public void FourThousandCoinBtnClicked()
    {
        PurchaseCoins(coinPack4000InAppIdentifier);
    }

    public void TenThousandCoinBtnClicked()
    {
        PurchaseCoins(coinPack10000InAppIdentifier);
    }

    public void TwentyThousandCoinBtnClicked()
    {
        PurchaseCoins(coinPack20000InAppIdentifier);
    }

    void PurchaseCoins(string productIdentifier)
    {
        // The blocker goes up first on both paths; on the store path this class only takes it down
        // through a failure handler or DeactiveInAppBlocker.
        GameManager.instance.Activate(inAppBlocker);
        if (isTesting)
        {
            WebServiceManager.instance.CallUserGetCoin("1000");
        }
        else
        {
            WebServiceManager.instance.ShowProgressBar();
            GameManager.instance.BlockInputALL(true);
            // Returns before the purchase finishes; the result arrives later through the
            // GoogleIABManager events subscribed in Start, which hide the progress bar and unblock
            // input.
            GoogleIAB.purchaseProduct(productIdentifier);
        }

        // Runs on both paths right after the purchase is started, unloading assets no longer
        // referenced and forcing a full garbage collection.
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }

    void OnPurchaseSuccessful(string productIdentifier, string receipt, int quantity)
    {
        WebServiceManager.instance.HideProgressBar();
        GameManager.instance.BlockInputALL(false);

        switch (productIdentifier)
        {
            case "gymsim1000":
                WebServiceManager.instance.CallUserGetCoin("1000");
                break;
            case "gymsim2000":
                WebServiceManager.instance.CallUserGetCoin("2000");
                break;
            case "gymsim4000":
                WebServiceManager.instance.CallUserGetCoin("4000");
                break;
            case "gymsim10000":
                WebServiceManager.instance.CallUserGetCoin("10000");
                break;
            case "gymsim20000":
                WebServiceManager.instance.CallUserGetCoin("20000");
                break;
        }
    }

    /// <summary>
    /// Public way to hide the purchase blocker; the failure handlers call it as well.
    /// </summary>
    public void DeactiveInAppBlocker()
    {
        GameManager.instance.Deactivate(inAppBlocker);
    }

    //ANDROID PURCHASE
    internal void OnPurchaseSuccessfulAndroid(GooglePurchase purchase)
    {
        // Handler for purchaseSucceededEvent. It releases the progress bar and input, then credits
        // coins by product id, so a purchase of gymsim4000 sends "4000" to CallUserGetCoin. An id
        // matching no case credits nothing, and this handler does not hide inAppBlocker.
        WebServiceManager.instance.HideProgressBar();
        GameManager.instance.BlockInputALL(false);

        switch (purchase.productId)
        {
            case "gymsim1000":
                WebServiceManager.instance.CallUserGetCoin("1000");
                break;
            case "gymsim2000":
                WebServiceManager.instance.CallUserGetCoin("2000");
                break;
            case "gymsim4000":
                WebServiceManager.instance.CallUserGetCoin("4000");
                break;
            case "gymsim10000":
                WebServiceManager.instance.CallUserGetCoin("10000");
                break;
            case "gymsim20000":
                WebServiceManager.instance.CallUserGetCoin("20000");
                break;
        }
    }

    /// <summary>
    /// Used for both purchase and consume failures; the error text is ignored and the popup always
    /// reads "User Cancelled".
    /// </summary>
    void OnPurchaseFailed(string error)
    {
        WebServiceManager.instance.HideProgressBar();
        WebServiceManager.instance.ShowPopup("Failed", "User Cancelled", "Dismiss");
        GameManager.instance.BlockInputALL(false);
        DeactiveInAppBlocker();
    }

    /// <summary>
    /// Unlike OnPurchaseFailed, the popup shows the error text supplied by the billing plugin.
    /// </summary>
    void OnBillingNotSupported(string error)
    {
        WebServiceManager.instance.HideProgressBar();
        WebServiceManager.instance.ShowPopup("Failed", error, "Dismiss");
        GameManager.instance.BlockInputALL(false);
        DeactiveInAppBlocker();
    }
}
