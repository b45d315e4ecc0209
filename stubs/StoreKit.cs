// Stand-in for the StoreKit billing plug-in (compiled with the game, as a Unity plug-in is, since it
// takes the game's ProductName). It answers unpaid: no purchase succeeds and nothing is restored.
using UnityEngine;

public static class StoreKit
{
	public delegate void PurchaseDelegate(ProductName name);
	public delegate void RestoreDelegate();

	public static event PurchaseDelegate OnPurchaseSuccess;
	public static event RestoreDelegate OnRestoreFinished;

	public static void Buy(ProductName name)
	{
		Debug.Log("StoreKit: " + name + " not paid");
	}

	public static void Restore()
	{
		Debug.Log("StoreKit: nothing to restore");
		if (OnRestoreFinished != null) OnRestoreFinished();
	}
}
