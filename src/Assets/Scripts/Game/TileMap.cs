/// <summary>
/// Terrain kinds, and a map of them indexed [x, y]: dimension 0 is width.
/// </summary>
public enum TileType
{
    Grass,
    Forest,
    Water,
    Mountain
}

public class TileMap
{
    public TileType[,] Types;

    public int Width
    {
        get { return Types.GetLength(0); }
    }

    public int Height
    {
        get { return Types.GetLength(1); }
    }
}
