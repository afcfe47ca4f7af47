/// <summary>
/// The player's coins, starting at 300, and three score fields.
/// </summary>
public class Player
{
    public int Coins = 300;
    public int Score0;
    public int Score1;
    public int Score2;
}
