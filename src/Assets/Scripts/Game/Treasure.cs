/// <summary>
/// Gold and crystals, added and subtracted field by field; &lt;= needs both fields no greater, so
/// 50 gold with 5 crystals is not &lt;= 100 gold with 2.
/// </summary>
public struct Treasure
{
    public int Gold;
    public int Crystal;

    public static Treasure operator +(Treasure a, Treasure b)
    {
        return new Treasure { Gold = a.Gold + b.Gold, Crystal = a.Crystal + b.Crystal };
    }

    public static Treasure operator -(Treasure a, Treasure b)
    {
        return new Treasure { Gold = a.Gold - b.Gold, Crystal = a.Crystal - b.Crystal };
    }

    public static bool operator <=(Treasure a, Treasure b)
    {
        return a.Gold <= b.Gold && a.Crystal <= b.Crystal;
    }

    public static bool operator >=(Treasure a, Treasure b)
    {
        return b <= a;
    }
}
