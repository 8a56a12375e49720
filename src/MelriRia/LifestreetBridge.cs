/*
 * Track accepts a URL and returns without doing anything.
 */
namespace MelriRia{
	public class LifestreetBridge
	{
		public static void Track(string url)
		{
			
		}
	}
}
