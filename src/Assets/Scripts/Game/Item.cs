/// <summary>
/// An inventory item, known only by its name.
/// </summary>
public class Item
{
    public string Name;
}
