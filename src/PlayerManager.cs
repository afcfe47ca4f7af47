/// <summary>
/// GetCoins spends only when enough coins remain: from 300 coins, 500 fails and 200 leaves 100.
/// </summary>
public class PlayerManager
{
    public static PlayerManager Instance = new PlayerManager();

    public Player player = new Player();

    public bool GetCoins(int price)
    {
        if (player.Coins < price)
        {
            return false;
        }
        player.Coins -= price;
        return true;
    }
}
