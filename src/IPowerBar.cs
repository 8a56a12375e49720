/// <summary>
/// Marks a power bar view (PowerBarController).
/// </summary>
public interface IPowerBar
{
}
