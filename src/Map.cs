/// <summary>
/// Holds one map's id, unlock price, lock flag and chosen race mode.
/// </summary>
public class Map
{
    public enum Type
    {
        One,
        Two,
        Timer,
        No
    }

    public int Id;
    public int Price;
    public bool Locked;
    public Type type;
}
