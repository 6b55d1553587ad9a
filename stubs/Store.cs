// Stand-in for the phone's store: it answers unpaid, and lists what its caller puts in the catalogue.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Windows.Foundation
{
}

namespace Windows.ApplicationModel.Store
{
	public static class CurrentApp
	{
		public static Dictionary<string, string> Catalogue = new Dictionary<string, string>();
		public static LicenseInformation LicenseInformation = new LicenseInformation();

		public static Task<ListingInformation> LoadListingInformationAsync()
		{
			return Task.FromResult(new ListingInformation { ProductListings = Catalogue.ToDictionary(p => p.Key, p => new ProductListing { ProductId = p.Key, FormattedPrice = p.Value }) });
		}

		/// <summary>
		/// includeReceipt is ignored and no purchase UI appears, unlike the phone store; the call
		/// only logs and completes at once.
		/// </summary>
		public static Task<string> RequestProductPurchaseAsync(string productId, bool includeReceipt)
		{
			if(!Catalogue.ContainsKey(productId))
			{
				throw new ArgumentException("Not in the store: '" + productId + "'");
			}
			Console.WriteLine(productId + " left unpaid");
			return Task.FromResult("");
		}

		public static void ReportProductFulfillment(string productId)
		{
			LicenseInformation.ProductLicenses[productId].IsActive = false;
		}
	}

	public class ListingInformation
	{
		public Dictionary<string, ProductListing> ProductListings;
	}

	public class ProductListing
	{
		public string ProductId;
		public string FormattedPrice;
	}

	public class LicenseInformation
	{
		public Dictionary<string, ProductLicense> ProductLicenses = new Dictionary<string, ProductLicense>();
	}

	public class ProductLicense
	{
		public string ProductId;
		public bool IsConsumable;
		public bool IsActive;
	}
}
