/*
 * xUnit checks of WPIAP against the stub store, with the console captured in log. Each test builds
 * a fresh instance, so its shim is the newest Object in the stub scene. CurrentApp's catalogue and
 * licenses are static and carry over between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Windows.ApplicationModel.Store;
using Xunit;

namespace Luminary
{
	public class WPIAPTests
	{
		IAPShim shim = new IAPShim();
		List<string> granted = new List<string>();
		StringWriter log = new StringWriter();

		public WPIAPTests()
		{
			shim.ProductPurchased = granted.Add;
			Console.SetOut(log);
			Console.SetError(log);
		}

		[Fact]
		public void PricesReachTheShim()
		{
			CurrentApp.Catalogue["gold"] = "0.99";
			CurrentApp.Catalogue["gems"] = "1.99";
			new WPIAP();
			// Constructing WPIAP alone must copy the catalogue into the shim; the second half
			// expects RequestProductList to read the store again.
			Assert.Equal(CurrentApp.Catalogue, shim.ProductPrices);

			CurrentApp.Catalogue["gold"] = "1.49";
			shim.RequestProductList();
			Assert.Equal("1.49", shim.ProductPrices["gold"]);
		}

		[Fact]
		public void PurchaseGrantsActiveConsumablesOnce()
		{
			CurrentApp.Catalogue["gold"] = "0.99";
			var licenses = CurrentApp.LicenseInformation.ProductLicenses;
			licenses["gold"] = new ProductLicense { ProductId = "gold", IsConsumable = true, IsActive = true };
			licenses["level"] = new ProductLicense { ProductId = "level", IsActive = true };
			new WPIAP();
			shim.PurchaseProduct("gold");
			// 'none' is not in the catalogue, so the stub throws; the test expects that logged
			// with the id quoted, not thrown.
			shim.PurchaseProduct("none");
			Assert.Equal(new[] { "gold" }, granted);
			Assert.Contains("'none'", log.ToString());
		}

		[Fact]
		public void ContextRunsCallbacksInlineAndLogsErrors()
		{
			var context = new AsyncSynchronizationContext();
			var ran = 0;
			context.Post(state => { ran++; throw new Exception("post failed"); }, null);
			context.Send(state => { ran++; throw new Exception("send failed"); }, null);
			Assert.Equal(2, ran);
			// Both failures must reach the captured console in order, Post then Send, rather than
			// escape the calls.
			Assert.Contains("post failed\nsend failed", log.ToString());
		}
	}
}
