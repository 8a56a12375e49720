/// <summary>
/// An object that a bonus round's tap handling finds under a raycast hit (ClickButton, Discus) and
/// tells that it was clicked.
/// </summary>
public interface IClickableButton
{
	void Clicked();
}
