/// <summary>
/// A list column's header text and its width in GUI units.
/// </summary>
public class HeaderColumn
{
    public string Name;
    public float Width;
}
