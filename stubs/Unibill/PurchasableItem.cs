// Stand-in for Unibill (in-app purchasing): an item of the store catalogue.
/// <summary>An item the player could buy; the stand-in knows only its id and name.</summary>
public class PurchasableItem
{
    public PurchasableItem(string id, string name = null)
    {
        Id = id;
        this.name = name ?? id;
    }

    public string Id { get; private set; }
    public string name { get; private set; }

    public override string ToString() { return Id; }
}
