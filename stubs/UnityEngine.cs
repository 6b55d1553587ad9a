// Stand-in for the Unity engine: the scene is every Object made so far, and the log is the console.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static List<Object> scene = new List<Object>();

		public Object()
		{
			scene.Add(this);
		}

		public static Object FindObjectOfType(Type type)
		{
			return scene.LastOrDefault(type.IsInstanceOfType);
		}
	}

	public class MonoBehaviour : Object
	{
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine(message);
		}
	}
}
