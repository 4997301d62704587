/// <summary>
/// Scales treasure by a factor with truncation: at 1.5, 20 gold becomes 30 and 1 crystal stays 1.
/// </summary>
public class Difficulty
{
    public float ResourceFactor = 1.0f;

    public Treasure AdjustResources(Treasure treasure)
    {
        return new Treasure { Gold = (int)(treasure.Gold * ResourceFactor), Crystal = (int)(treasure.Crystal * ResourceFactor) };
    }
}
