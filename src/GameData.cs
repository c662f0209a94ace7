using UnityEngine.SceneManagement;
using UnityEngine;

public class GameData : MonoBehaviour {
    public const string currentLevel= "currentLevel";
    public const string currentMission = "currentMission";
    public const string TotalReward = "TotalReward";
    /// <summary>
    /// Values persist in PlayerPrefs. A missing key reads as mission 1, level 1 and 100 coins.
    /// </summary>
    public static int GetCurrentMission() {
        int mission = PlayerPrefs.GetInt(currentMission,1);
        return mission;
    }

    public static void SetCurrentMission(int value) {
        // Values above 4 are ignored, and the stored mission stays as it was.
        if (value <= 4)
        {
            PlayerPrefs.SetInt(currentMission, value);
        }
    }

    public static int GetCurrentLevel()
    {
        int level = PlayerPrefs.GetInt(currentLevel, 1);
        return level;
    }

    public static void SetCurrentLevel(int value) {
        // Levels above 20 are ignored the same way.
        if (value<=20) {
            PlayerPrefs.SetInt(currentLevel, value);
        }
    }
    
    public static int GetRewardCoin() {
        int coin = PlayerPrefs.GetInt(TotalReward, 100);
        return coin;
    }

    public static void SetRewardCoin(int value) {
        PlayerPrefs.SetInt(TotalReward, value);
    }


}
