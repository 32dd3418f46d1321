using System.Globalization;
using UnityEngine;

// The player's coins, as value x 1000^unit, read from PlayerPrefs.
public static class PlayerData
{
    public static double Coins = double.Parse(PlayerPrefs.GetString("Coins", "0"), CultureInfo.InvariantCulture);
    public static int CoinUnit = PlayerPrefs.GetInt("CoinUnit");

    public static void SaveCoins()
    {
        PlayerPrefs.SetString("Coins", Coins.ToString("R", CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt("CoinUnit", CoinUnit);
    }
}
