namespace MelriRia
{
	/// <summary>
	/// A text component that shows a localised text, such as the machine GUI's "more games" label.
	/// </summary>
	public interface ILocalisedText
	{
		void SetText(string text);
	}
}
