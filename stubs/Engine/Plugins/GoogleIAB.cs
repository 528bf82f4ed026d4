// Stand-in for Prime31's Google in-app billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase); it answers every purchase unpaid.
using System;

public static class GoogleIAB
{
	/// <summary>The key init was given; it changes nothing.</summary>
	public static string PublicKey { get; private set; }

	public static void init(string publicKey)
	{
		PublicKey = publicKey;
	}

	/// <summary>No store is reached and nothing is paid: the purchase fails at once.</summary>
	public static void purchaseProduct(string sku)
	{
		GoogleIABManager.RaisePurchaseFailed("unpaid: " + sku);
	}
}

public static class GoogleIABManager
{
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	// Never raised here: nothing is consumed, and billing counts as supported.
#pragma warning disable CS0067
	public static event Action<string> consumePurchaseFailedEvent;
	public static event Action<string> billingNotSupportedEvent;
#pragma warning restore CS0067

	/// <summary>A fresh start, as a new process has it: no script listens yet.</summary>
	public static void Reset()
	{
		purchaseSucceededEvent = null;
		purchaseFailedEvent = null;
		consumePurchaseFailedEvent = null;
		billingNotSupportedEvent = null;
	}

	/// <summary>For tests only: reports p as bought. Nothing in the stand-in calls it.</summary>
	public static void RaisePurchaseSucceeded(GooglePurchase p)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(p);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}
}

public class GooglePurchase
{
	public string productId;
}
