namespace MelriRia
{
	/// <summary>
	/// The server's reply: its text, and an error that is null when the request succeeded.
	/// </summary>
	public class ServerResponse
	{
		public readonly string text;
		public readonly string error;

		public ServerResponse(string text, string error)
		{
			this.text = text;
			this.error = error;
		}
	}
}
