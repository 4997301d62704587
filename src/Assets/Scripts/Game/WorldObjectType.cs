/// <summary>
/// A type listing the icon animation names of its objects.
/// </summary>
public class WorldObjectType
{
    public string[] IconAnimations;
}
