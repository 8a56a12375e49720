/// <summary>
/// Holds one ad's image address, click-through address and display seconds; new instances start
/// with empty addresses and five seconds.
/// </summary>
public class AdData
{
	string imageURL;
	string url;
	int duration;

	public AdData()
	{
		ImageURL = string.Empty;
		AdURL = string.Empty;
		Duration_Sec = 5;
	}

	public string ImageURL
	{
		get { return imageURL; }
		set { imageURL = value; }
	}

	public string AdURL
	{
		get { return url; }
		set { url = value; }
	}

	public int Duration_Sec
	{
		get { return duration; }
		set { duration = value; }
	}
}
