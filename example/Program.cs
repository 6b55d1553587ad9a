/*
 * Seeds the stub store from name=price arguments, installs AsyncSynchronizationContext, makes the
 * shim before WPIAP, prints its prices, then buys each product id read from standard input until
 * input ends.
 */
using System;
using System.Threading;
using Windows.ApplicationModel.Store;

namespace Luminary
{
	/// <summary>
	/// Plays the phone app and the game.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			SynchronizationContext.SetSynchronizationContext(new AsyncSynchronizationContext());
			foreach(var arg in args)
			{
				var pair = arg.Split('=');
				// Each argument needs an '=': without one, pair[1] throws
				// IndexOutOfRangeException.
				CurrentApp.Catalogue[pair[0]] = pair[1];
			}

			var shim = new IAPShim();
			shim.ProductPurchased = id => Console.WriteLine("granted " + id);
			new WPIAP();
			foreach(var price in shim.ProductPrices)
			{
				Console.WriteLine(price.Key + " " + price.Value);
			}

			string line;
			while((line = Console.ReadLine()) != null)
			{
				shim.PurchaseProduct(line);
			}
		}
	}
}
