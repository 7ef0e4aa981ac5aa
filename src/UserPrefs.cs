/*
 * Holds the player's settings and progress in static fields. Load reads them from PlayerPrefs,
 * with defaults for missing keys, and Save writes them back and flushes.
 */
using UnityEngine;

/// <summary>
/// The player's progress and choices. Save writes what must last through PlayerPrefs, and it is read back
/// when the game starts.
/// </summary>
public static class UserPrefs {
    public static bool isSound;
    public static bool isMusic;
    public static int currentLevel;
    public static int currentEpisode = 1;
    // Per episode, the highest unlocked level (1-based); one episode holds the 11 levels.
    public static int[] unlockLevelsArrays = new int[1];
    public static int totalCoins;
    /// <summary>
    /// This field and timeBonus are never saved and last only for the run.
    /// </summary>
    public static int LEVELCOMPLETE_TotalCoins;
    public static int timeBonus;
    public static int adCounter;
    public static int accelerometerFactor;
    public static int resolution;
    public static LevelManager.Name levelName;

    /// <summary>
    /// The first touch of any field loads the saved values.
    /// </summary>
    static UserPrefs() {
        Load();
    }

    public static void Load() {
        // Sound and music default to on when nothing is saved.
        isSound = PlayerPrefs.GetInt("isSound", 1) == 1;
        isMusic = PlayerPrefs.GetInt("isMusic", 1) == 1;
        currentLevel = PlayerPrefs.GetInt("currentLevel", 1);
        for (int i = 0; i < unlockLevelsArrays.Length; i++) {
            unlockLevelsArrays[i] = PlayerPrefs.GetInt("unlockLevels" + i, 1);
        }
        totalCoins = PlayerPrefs.GetInt("totalCoins", 0);
        adCounter = PlayerPrefs.GetInt("adCounter", 0);
        accelerometerFactor = PlayerPrefs.GetInt("accelerometerFactor", 0);
        resolution = PlayerPrefs.GetInt("resolution", 0);
    }

    public static void Save() {
        PlayerPrefs.SetInt("isSound", isSound ? 1 : 0);
        PlayerPrefs.SetInt("isMusic", isMusic ? 1 : 0);
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        for (int i = 0; i < unlockLevelsArrays.Length; i++) {
            PlayerPrefs.SetInt("unlockLevels" + i, unlockLevelsArrays[i]);
        }
        PlayerPrefs.SetInt("totalCoins", totalCoins);
        PlayerPrefs.SetInt("adCounter", adCounter);
        PlayerPrefs.SetInt("accelerometerFactor", accelerometerFactor);
        PlayerPrefs.SetInt("resolution", resolution);
        PlayerPrefs.Save();
    }
}
