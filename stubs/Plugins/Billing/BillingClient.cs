// Stand-in for the app store's in-app billing: no store is reached and no one pays, so a purchase is cancelled and
// a restore restores nothing; only a test's own call (SetPaidForTest) makes an item's purchase go through.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing {

	public enum PurchaseResult { Paid, Cancelled }

	public static class BillingClient {
		static readonly HashSet<string> _paidForTest = new HashSet<string>();

		/// <summary> Makes the next purchases of the item go through (tests only). </summary>
		public static void SetPaidForTest( string productId ) { _paidForTest.Add(productId); }
		public static void ResetForTest() { _paidForTest.Clear(); }

		/// <summary> Asks the store to buy the product; the answer comes to onResult. </summary>
		public static void Purchase( string productId, Action<string, PurchaseResult> onResult ) {
			var result = _paidForTest.Contains(productId) ? PurchaseResult.Paid : PurchaseResult.Cancelled;
			Debug.Log("[Billing] purchase of " + productId + ": " + (result == PurchaseResult.Paid ? "paid" : "cancelled"));
			onResult(productId, result);
		}

		/// <summary> Asks the store for the products bought before; the stand-in's store has none. </summary>
		public static void RestorePurchases( Action<IList<string>> onRestored ) {
			Debug.Log("[Billing] restore: nothing to restore");
			onRestored(new List<string>());
		}
	}
}
