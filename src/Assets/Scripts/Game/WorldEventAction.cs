/// <summary>
/// Applying adds its object to the current world's object list.
/// </summary>
public class WorldEventAction
{
    public WorldObject Object;

    public void Apply()
    {
        Game.World.Objects.Add(Object);
    }
}
