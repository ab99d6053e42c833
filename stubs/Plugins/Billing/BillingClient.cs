// Stand-in for the app store's in-app billing: no store is reached and no one pays, so a purchase is cancelled and
// a restore gives back only what this store sold; only a test's own call (SetPaidForTest) makes an item's purchase
// go through.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Billing {

	public enum PurchaseResult { Paid, Cancelled }

	public static class BillingClient {
		static readonly HashSet<string> _paidForTest = new HashSet<string>();
		static readonly List<string> _sold = new List<string>();

		/// <summary> Makes the next purchases of the item go through (tests only). </summary>
		public static void SetPaidForTest( string productId ) { _paidForTest.Add(productId); }
		public static void ResetForTest() { _paidForTest.Clear(); _sold.Clear(); }

		/// <summary> Asks the store to buy the product; the answer comes to onResult. A paid product is remembered
		/// as sold. </summary>
		public static void Purchase( string productId, Action<string, PurchaseResult> onResult ) {
			var result = _paidForTest.Contains(productId) ? PurchaseResult.Paid : PurchaseResult.Cancelled;
			if( result == PurchaseResult.Paid ) _sold.Add(productId);
			Debug.Log("[Billing] purchase of " + productId + ": " + (result == PurchaseResult.Paid ? "paid" : "cancelled"));
			onResult(productId, result);
		}

		/// <summary> Asks the store for the products bought before: those it sold. </summary>
		public static void RestorePurchases( Action<IList<string>> onRestored ) {
			Debug.Log("[Billing] restore: " + (_sold.Count == 0 ? "nothing to restore" : string.Join(", ", _sold)));
			onRestored(new List<string>(_sold));
		}
	}
}
