/*
 * Connects a Unity IAPShim to the Windows Phone store. The constructor subscribes to the shim's
 * product-list and purchase events and asks for prices straight away, and each handler moves its
 * work onto the UI dispatcher. Purchases run one at a time, and active consumable licenses are
 * granted to the shim before and after each store request.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.Threading;
using Windows.Foundation;
using Windows.ApplicationModel.Store;

namespace Luminary
{
	public class WPIAP
	{
		IAPShim shim;
		/// <summary>
		/// There is a single slot, so only one purchase runs at a time.
		/// </summary>
		SemaphoreSlim purchaseLock = new SemaphoreSlim(1, 1);

		public WPIAP()
		{
			// With no shim in the scene, nothing is subscribed and no request is made.
			shim = UnityEngine.Object.FindObjectOfType(typeof(IAPShim)) as IAPShim;

			if(shim != null)
			{
				shim.RequestProductList += HandleProductRequest;
				shim.PurchaseProduct += HandlePurchase;
				
				HandleProductRequest();
			}
		}

		~WPIAP()
		{
			if(shim != null)
			{
				shim.RequestProductList -= HandleProductRequest;
				shim.PurchaseProduct -= HandlePurchase;
				shim = null;
			}
		}

		void HandleProductRequest()
		{
			Deployment.Current.Dispatcher.BeginInvoke(
				() => 
				{
					LoadProductListings();
				}
			);
		}

		void HandlePurchase(string productId)
		{
			Deployment.Current.Dispatcher.BeginInvoke(
				() => 
				{
					PurchaseProduct(productId);
				}
			);
			
		}

		// Load product information from the store and send it to 
		// the shim
		async void LoadProductListings()
		{
			try
			{
				var listing = await CurrentApp.LoadListingInformationAsync();
				var dictionary = new Dictionary<string, string>();
				foreach (var item in listing.ProductListings.Values) {
					dictionary[item.ProductId] = item.FormattedPrice;
				}

				shim.UpdateProductPrices(dictionary);
			}
			catch(Exception e)
			{
				UnityEngine.Debug.LogError(e.Message);
			}
		}

		async void PurchaseProduct(string productId)
		{
			// A purchase requested while another is in progress is dropped, not queued.
			if(purchaseLock.CurrentCount == 0)
			{
				return;
			}

			await purchaseLock.WaitAsync();

			try
			{
				// Grants consumables still active from earlier purchases before starting a new
				// one.
				DoFulfillment();

				var receipt = await Windows.ApplicationModel.Store.CurrentApp.RequestProductPurchaseAsync(productId, false);

				DoFulfillment();
			}
			catch(Exception e)
			{
				UnityEngine.Debug.LogError(e.Message);
			}
			finally
			{
				purchaseLock.Release();
			}
		}

		void DoFulfillment()
		{	
			var licenses = CurrentApp.LicenseInformation.ProductLicenses;

			foreach(var license in licenses.Values)
			{
				// Each active consumable is granted to the shim, then reported to the store as
				// fulfilled.
				if(license.IsConsumable && license.IsActive)
				{
					shim.UnityPurchase(license.ProductId);
					Windows.ApplicationModel.Store.CurrentApp.ReportProductFulfillment(license.ProductId);
				}
			}	
		}
	}
}
