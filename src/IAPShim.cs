using System;
using System.Collections.Generic;
using UnityEngine;

namespace Luminary
{
	/// <summary>
	/// The game's side of the store bridge, in the scene.
	/// </summary>
	public class IAPShim : MonoBehaviour
	{
		public Action RequestProductList;
		public Action<string> PurchaseProduct;
		public Action<string> ProductPurchased;
		public Dictionary<string, string> ProductPrices = new Dictionary<string, string>();

		public void UpdateProductPrices(Dictionary<string, string> prices)
		{
			ProductPrices = prices;
		}

		public void UnityPurchase(string productId)
		{
			if(ProductPurchased != null)
			{
				ProductPurchased(productId);
			}
		}
	}
}
