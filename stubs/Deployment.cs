// Stand-in for the phone app's Deployment: its dispatcher runs each action at once on the calling thread.
namespace System.Windows
{
	public class Deployment
	{
		public static Deployment Current = new Deployment();
		public Dispatcher Dispatcher = new Dispatcher();
	}

	public class Dispatcher
	{
		public void BeginInvoke(Action action)
		{
			action();
		}
	}
}
