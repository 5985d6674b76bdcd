/*
 * Static PlayerPrefs-backed store for the bullet count and the shield-time level, plus fixed
 * turning-speed values; shield time is derived from the stored level.
 */
using UnityEngine;

public class DataController
{
    
    private const string ST_Level_PPK = "ST_LEVEL_KEY";
    private const string TS_Level_PPK = "TS_LEVEL_KEY";

    public const float Max_ST_Level = 10f;
    public const float Max_TS_Level = 20f;

    private static float maxShieldTime = 50;
    private static float maxTurningSpeed = 500;

    public static int bulletFireCount=0;

    public static int GetBulletCount(){
        bulletFireCount=PlayerPrefs.GetInt("BulletCount",0);
        return bulletFireCount;
    }

    /// <summary>
    /// Adds to the in-memory count and saves it, so GetBulletCount should run first to load the
    /// saved value.
    /// </summary>
    public static void ChangeBulletCount(int change){
        bulletFireCount+=change;
        PlayerPrefs.SetInt("BulletCount",bulletFireCount);
    }

    public static int Get_ST_Level()
    {
        // The first read stores level 1, so later reads and increases start from it.
        if (!PlayerPrefs.HasKey(ST_Level_PPK))
        {
            PlayerPrefs.SetInt(ST_Level_PPK, 1);
            return 1;
        }
        else
        {
            return PlayerPrefs.GetInt(ST_Level_PPK);
        }
    }

    public static int Get_TS_Level()
    {
        return (int)Max_TS_Level;
    }

    public static float GetShieldTime()
    {
        int level = Get_ST_Level();
        float timePerLevel = maxShieldTime / Max_ST_Level;
        float total = 0;
        // Adds timePerLevel once per level: 50/10 gives 5 per level, so level 3 yields 15.
        for (int i = 0; i < level; i++)
        {
            total = total + timePerLevel;
        }
        return total;
    }

    public static float GetTurningSpeed() { return maxTurningSpeed; /* Max it*/ }

    public static void Increase_ST_Level(int increaseAmount) { PlayerPrefs.SetInt(ST_Level_PPK, Get_ST_Level() + increaseAmount); }
    public static void Increase_TS_Level(int increaseAmount) { PlayerPrefs.SetInt(TS_Level_PPK, Get_TS_Level() + increaseAmount); }
}
