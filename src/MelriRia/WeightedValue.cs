/*
 * Serializable pair of an integer value and the weight attached to it.
 */
namespace MelriRia
{
	[System.Serializable]
	public class WeightedValue
	{
		public int value;
		public int weight;
	}
}
