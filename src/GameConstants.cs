/*
 * Keeps the game's progress counters in PlayerPrefs behind static accessors. The constructor seeds
 * each missing daily and game kill counter, the contract counter and the daily mission key. The
 * static getters still work before that, because GetInt returns 0 for an absent key. Daily setters
 * add a signed delta, game setters add exactly one, and cash, gold and level are only read here.
 */
using UnityEngine;

public class GameConstants
{
    /// <summary>
    /// Only absent keys are written, so constructing the class again keeps the existing counts.
    /// </summary>
    public GameConstants()
    {
        if (!PlayerPrefs.HasKey("Daily_Chiefs_kills"))
        {
            PlayerPrefs.SetInt("Daily_Chiefs_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Soldiers_kills"))
        {
            PlayerPrefs.SetInt("Daily_Soldiers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Rangers_kills"))
        {
            PlayerPrefs.SetInt("Daily_Rangers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Daily_Enemy_kills"))
        {
            PlayerPrefs.SetInt("Daily_Enemy_kills", 0);
        }
        
        if (!PlayerPrefs.HasKey("Game_Chiefs_kills"))
        {
            PlayerPrefs.SetInt("Game_Chiefs_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Soldiers_kills"))
        {
            PlayerPrefs.SetInt("Game_Soldiers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Rangers_kills"))
        {
            PlayerPrefs.SetInt("Game_Rangers_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Enemy_kills"))
        {
            PlayerPrefs.SetInt("Game_Enemy_kills", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Contracts"))
        {
            PlayerPrefs.SetInt("Game_Contracts", 0);
        }
        if (!PlayerPrefs.HasKey("Game_Daily_Mission"))
        {
            PlayerPrefs.SetString("Game_Daily_Mission", "NotDone");
        }

    }

    public static int getDailyChiefs()
    {
        return PlayerPrefs.GetInt("Daily_Chiefs_kills");
    }
    /// <summary>
    /// Adds inc to the stored count instead of replacing it: 3 with an inc of 2 becomes 5, and a
    /// negative inc subtracts.
    /// </summary>
    public static void setDailyChiefs(int inc)
    {
        PlayerPrefs.SetInt("Daily_Chiefs_kills", getDailyChiefs() + inc);
    }

    public static int getDailySoldiers()
    {
        return PlayerPrefs.GetInt("Daily_Soldiers_kills");
    }
    public static void setDailySoldiers(int inc)
    {
        PlayerPrefs.SetInt("Daily_Soldiers_kills", getDailySoldiers() + inc);
    }

    public static int getDailyRangers()
    {
        return PlayerPrefs.GetInt("Daily_Rangers_kills");
    }
    public static void setDailyRangers(int inc)
    {
        PlayerPrefs.SetInt("Daily_Rangers_kills", getDailyRangers() + inc);
    }

    public static int getDailyEnemy()
    {
        return PlayerPrefs.GetInt("Daily_Enemy_kills");
    }
    public static void setDailyEnemy(int inc)
    {
        PlayerPrefs.SetInt("Daily_Enemy_kills", getDailyEnemy() + inc);
    }

    /// <summary>
    /// Each daily counter is zeroed by adding its own negation, for example 7 + (-7) = 0, and the
    /// daily mission goes back to "NotDone".
    /// </summary>
    public static void resetDailyPrefs()
    {
        GameConstants.setDailySoldiers(GameConstants.getDailySoldiers() * -1);
        GameConstants.setDailyChiefs(GameConstants.getDailyChiefs() * -1);
        GameConstants.setDailyRangers(GameConstants.getDailyRangers() * -1);
        GameConstants.setDailyEnemy(GameConstants.getDailyEnemy() * -1);

        GameConstants.setDailyMission("NotDone");

    }

    public static int getGameChiefs()
    {
        return PlayerPrefs.GetInt("Game_Chiefs_kills");
    }
    /// <summary>
    /// Takes no argument and raises the lifetime chief count by exactly one per call.
    /// </summary>
    public static void setGameChiefs()
    {
        PlayerPrefs.SetInt("Game_Chiefs_kills", getGameChiefs() + 1);
    }

    public static int getGameSoldiers()
    {
        return PlayerPrefs.GetInt("Game_Soldiers_kills");
    }
    /// <summary>
    /// Raises the soldier count by one; the ranger and enemy setters below follow the same pattern.
    /// </summary>
    public static void setGameSoldiers()
    {
        PlayerPrefs.SetInt("Game_Soldiers_kills", getGameSoldiers() + 1);
    }

    public static int getGameRangers()
    {
        return PlayerPrefs.GetInt("Game_Rangers_kills");
    }
    public static void setGameRangers()
    {
        PlayerPrefs.SetInt("Game_Rangers_kills", getGameRangers() + 1);
    }

    public static int getGameEnemy()
    {
        return PlayerPrefs.GetInt("Game_Enemy_kills");
    }
    public static void setGameEnemy()
    {
        PlayerPrefs.SetInt("Game_Enemy_kills", getGameEnemy() + 1);
    }

    public static int getGameContracts()
    {
        return PlayerPrefs.GetInt("Game_Contracts");
    }
    /// <summary>
    /// The same one-step increment, for the contract count.
    /// </summary>
    public static void setGameContracts()
    {
        PlayerPrefs.SetInt("Game_Contracts", getGameContracts() + 1);
    }

    /// <summary>
    /// Returns an empty string if the key was never seeded by the constructor or set.
    /// </summary>
    public static string getDailyMission()
    {
        return PlayerPrefs.GetString("Game_Daily_Mission");
    }
    public static void setDailyMission(string value)
    {
        PlayerPrefs.SetString("Game_Daily_Mission", value);
    }

    /// <summary>
    /// The constructor does not seed these three keys; a missing key reads as 0.
    /// </summary>
    public static int getTotalCash()
    {
        return PlayerPrefs.GetInt("total_cash");
    }
    public static int getTotalGold()
    {
        return PlayerPrefs.GetInt("total_gold");
    }
    public static int getPlayerLevel()
    {
        
        return PlayerPrefs.GetInt("curr_lvl");
    }
}
