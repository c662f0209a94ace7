/*
 * Persists mission, level and coin totals in PlayerPrefs under the three key constants, returning
 * 1, 1 and 100 when a key is unset.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class GameData : MonoBehaviour {
    public const string currentLevel= "currentLevel";
    public const string currentMission = "currentMission";
    public const string TotalReward = "TotalReward";
    public static int GetCurrentMission() {
        return PlayerPrefs.GetInt(currentMission,1);
    }

    public static void SetCurrentMission(int value) {
        // Writes above 4 are dropped, not clamped, leaving the stored mission unchanged; the level
        // setter applies the same rule with 20.
        if (value <= 4)
        {
            PlayerPrefs.SetInt(currentMission, value);
        }
    }

    public static int GetCurrentLevel()
    {
        return PlayerPrefs.GetInt(currentLevel, 1);
    }

    public static void SetCurrentLevel(int value) {
        if (value<=20) {
            PlayerPrefs.SetInt(currentLevel, value);
        }
    }
    
    public static int GetRewardCoin() {
        return PlayerPrefs.GetInt(TotalReward, 100);
    }

    public static void SetRewardCoin(int value) {
        PlayerPrefs.SetInt(TotalReward, value);
    }


}
