// Stands in for Prime31's Google Play billing plug-in: a store that answers unpaid (only a test may switch on paid answers).
#pragma warning disable 67
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31 {
	public static class Utils {
		public static void logObject (object obj) {
			System.Collections.IEnumerable list = obj as System.Collections.IEnumerable;
			if (list == null || obj is string) {
				Debug.Log(obj);
				return;
			}
			List<string> items = new List<string>();
			foreach (object o in list)
				items.Add(o == null ? "null" : o.ToString());
			Debug.Log("[" + string.Join(", ", items) + "]");
		}
	}

	public class GooglePurchase {
		public enum GooglePurchaseState { Purchased }
		public string productId;
		public GooglePurchaseState purchaseState;
		public override string ToString () { return productId + " (" + purchaseState + ")"; }
	}

	public class GoogleSkuInfo {
		public string productId;
		public string price;
	}

	public static class GoogleIABManager {
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static event Action<GooglePurchase> purchaseSucceededEvent;
		public static event Action<string> purchaseFailedEvent;
		public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported () { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void InventoryQueried (List<GooglePurchase> p, List<GoogleSkuInfo> s) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(p, s); }
		internal static void PurchaseSucceeded (GooglePurchase p) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(p); }
		internal static void PurchaseFailed (string e) { if (purchaseFailedEvent != null) purchaseFailedEvent(e); }
		internal static void ConsumeSucceeded (GooglePurchase p) { if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(p); }
		internal static void ConsumeFailed (string e) { if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(e); }
	}

	public static class GoogleIAB {
		// Only a test sets this: then purchases succeed.
		public static bool testPaid;
		static readonly List<GooglePurchase> owned = new List<GooglePurchase>();

		static GoogleIAB () { Host.Cleared += () => { testPaid = false; owned.Clear(); }; }

		/// <summary>
		/// The public key is ignored and billing is always reported as supported. The real plug-in
		/// hands the key to Google Play billing and can raise billingNotSupportedEvent instead.
		/// </summary>
		public static void init (string publicKey) { GoogleIABManager.BillingSupported(); }

		// No sku details come back: the packs keep their own price labels.
		public static void queryInventory (string[] skus) {
			GoogleIABManager.InventoryQueried(new List<GooglePurchase>(owned), new List<GoogleSkuInfo>());
		}

		public static void purchaseProduct (string sku) {
			if (!testPaid) {
				GoogleIABManager.PurchaseFailed("Purchase of " + sku + " failed: payment declined");
				return;
			}
			GooglePurchase p = new GooglePurchase { productId = sku, purchaseState = GooglePurchase.GooglePurchaseState.Purchased };
			owned.Add(p);
			GoogleIABManager.PurchaseSucceeded(p);
		}

		public static void consumeProduct (string sku) {
			GooglePurchase p = owned.Find(x => x.productId == sku);
			if (p == null) {
				GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
				return;
			}
			owned.Remove(p);
			GoogleIABManager.ConsumeSucceeded(p);
		}
	}
}
