using UnityEngine;

/// <summary>
/// The player's coins, medikits and grenades, kept in PlayerPrefs; a first run starts with a small
/// stock.
/// </summary>
public class PlayerManager
{
    public static PlayerManager Instance;

    public int Coins
    {
        get { return PlayerPrefs.GetInt("Coins", 1000); }
        set { PlayerPrefs.SetInt("Coins", value); }
    }
    public int Medikit
    {
        get { return PlayerPrefs.GetInt("Medikit", 2); }
        set { PlayerPrefs.SetInt("Medikit", value); }
    }
    public int Grenade
    {
        get { return PlayerPrefs.GetInt("Grenade", 2); }
        set { PlayerPrefs.SetInt("Grenade", value); }
    }

    /// <summary>
    /// Spends num coins when there are that many; otherwise changes nothing.
    /// </summary>
    public bool GetCoins(int num)
    {
        if (Coins < num)
        {
            return false;
        }
        Coins -= num;
        return true;
    }
    public void AddCoins(int num)
    {
        Coins += num;
    }
    public void AddMedikit(int num)
    {
        Medikit += num;
    }
    public void AddGrenade(int num)
    {
        Grenade += num;
    }
}
