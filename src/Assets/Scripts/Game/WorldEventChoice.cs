/// <summary>
/// One event option with its outcome; Response defaults empty, Actions to none.
/// </summary>
public class WorldEventChoice
{
    public string Text;
    public string Response = string.Empty;
    public Treasure Cost;
    public Treasure Reward;
    public int ItemQuality;
    public int Fame;
    public int Karma;
    public WorldEventAction[] Actions = new WorldEventAction[0];
}
