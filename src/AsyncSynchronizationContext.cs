/*
 * Runs each Send and Post callback at once on the calling thread, logging only the message of any
 * exception it throws.
 */
using System;
using System.Threading;
using UnityEngine;

namespace Luminary
{
	public class AsyncSynchronizationContext : SynchronizationContext
	{
		public override void Send(SendOrPostCallback callback, object state)
		{
			try 
			{
				callback(state);
			}
			catch(Exception e)
			{
				UnityEngine.Debug.Log(e.Message);
			}
		}

		public override void Post(SendOrPostCallback callback, object state)
		{
			try 
			{
				// Unlike the base class, Post does not queue the work.
				callback(state);
			}
			catch(Exception e)
			{
				UnityEngine.Debug.Log(e.Message);
			}
		}
	}
}
