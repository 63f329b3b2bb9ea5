// Stand-ins for the Google Play billing (GoogleIAB) and Google Play games (PlayGameServices) SDKs.
// No store or sign-in service is here: sign-in always succeeds, the inventory is empty and a purchase
// fails as unpaid, unless a test's own call sets payForTests. Scores are kept per leaderboard.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public string productId;
}

public class GoogleSkuInfo
{
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void Inventory() { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(new List<GooglePurchase>(), new List<GoogleSkuInfo>()); }
	internal static void Purchased(string id) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(new GooglePurchase { productId = id }); }
	internal static void Failed(string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(error); }
}

public static class GoogleIAB
{
	public static bool payForTests;

	public static void init(string publicKey) { GoogleIABManager.BillingSupported(); }
	public static void queryInventory(string[] skus) { GoogleIABManager.Inventory(); }
	public static void consumeProduct(string productId) { }

	public static void purchaseProduct(string productId)
	{
		if (payForTests) GoogleIABManager.Purchased(productId);
		else GoogleIABManager.Failed("unpaid: no store here");
	}
}

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
	public static event Action<string> authenticationFailedEvent;

	internal static void Succeeded() { if (authenticationSucceededEvent != null) authenticationSucceededEvent("signed in"); }
}

public static class PlayGameServices
{
	static bool signedIn;
	public static Dictionary<string, long> scores = new Dictionary<string, long>();

	public static bool isSignedIn() { return signedIn; }

	public static void authenticate()
	{
		signedIn = true;
		GPGManager.Succeeded();
	}

	public static void submitScore(string leaderboardId, long score) { scores[leaderboardId] = score; }
}
