// Stand-in for the Prime31 in-app billing plug-in. It is not a store: it answers unpaid. It knows
// no products and owns none, a purchase fails and a restore finds nothing, unless a test's own
// call has added a product (testAddProduct) or marked one paid (testMarkPaid). Each call is printed.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public class IAPProduct
	{
		public string productId;
		public string price;
	}

	public class GooglePurchase
	{
		public string productId;
	}

	public static class IAP
	{
		private static List<IAPProduct> products = new List<IAPProduct>();
		private static List<string> paid = new List<string>();

		/// <summary>For tests only: the store now knows this product.</summary>
		public static void testAddProduct(string productId, string price)
		{
			products.Add(new IAPProduct { productId = productId, price = price });
		}

		/// <summary>For tests only: this product counts as paid from now on.</summary>
		public static void testMarkPaid(string productId)
		{
			paid.Add(productId);
		}

		public static void init(string key)
		{
			Console.WriteLine("billing init");
		}

		public static void requestProductData(string[] iosProductIdentifiers, string[] androidSkus, Action<List<IAPProduct>> completionHandler)
		{
			List<IAPProduct> found = products.FindAll(product => Array.IndexOf(androidSkus, product.productId) >= 0);
			Console.WriteLine("billing requestProductData: " + found.Count + " known");
			completionHandler(found);
		}

		public static void purchaseNonconsumableProduct(string productId, Action<bool, string> completionHandler)
		{
			bool complete = paid.Contains(productId);
			Console.WriteLine("billing purchase " + productId + ": " + (complete ? "paid" : "failed"));
			completionHandler(complete, complete ? null : "purchase failed: " + productId + " is not paid");
		}

		public static void restoreCompletedTransactions(Action<string> completionHandler)
		{
			Console.WriteLine("billing restore: " + paid.Count + " found");
			foreach (string productId in paid.ToArray())
				completionHandler(productId);
		}

		public static List<GooglePurchase> androidPurchasedItems
		{
			get { return paid.ConvertAll(productId => new GooglePurchase { productId = productId }); }
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Console.WriteLine("billing " + obj);
		}
	}
}
