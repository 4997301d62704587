/// <summary>
/// An event's title, details and the choices it offers.
/// </summary>
public class WorldEventType
{
    public string Description;
    public string Details;
    public WorldEventChoice[] Choices;
}
