// Stand-in for the in-app store (billing) SDK: every purchase answers unpaid (cancelled). Only a
// test's own call, MarkNextPurchasePaid(productId), makes the next purchase of that product paid;
// a paid answer carries a fresh receipt that the payment-check stand-in (CouponServer) accepts once.
using System;
using System.Collections.Generic;

namespace Purchasing
{
	public class PurchaseResult
	{
		public string productId;
		public bool paid;
		public string receipt;
	}

	public static class Store
	{
		static readonly HashSet<string> paidNext = new HashSet<string>();
		static readonly HashSet<string> receipts = new HashSet<string>();

		// Stand-in only, for tests.
		public static void MarkNextPurchasePaid(string productId)
		{
			lock (receipts) paidNext.Add(productId);
		}

		public static void Purchase(string productId, Action<PurchaseResult> onResult)
		{
			PurchaseResult result = new PurchaseResult { productId = productId };
			lock (receipts)
			{
				if (paidNext.Remove(productId))
				{
					result.paid = true;
					result.receipt = Guid.NewGuid().ToString("N");
					receipts.Add(result.receipt);
				}
			}
			onResult(result);
		}

		// True once for a receipt this store issued for a paid purchase.
		public static bool ConsumeReceipt(string receipt)
		{
			lock (receipts) return receipt != null && receipts.Remove(receipt);
		}
	}
}
