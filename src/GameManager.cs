/*
 * Turns sound states and game states into actions. Sound states go to SoundManager. Game states
 * show a menu or an overlay screen, tear a level down, show an ad, buy the unlock or revive a
 * failed level. Every manager is reached through SingeltonBase, so one is made on first use if the
 * scene has none.
 */
using Store;
using UnityEngine;

/// <summary>
/// Carries out the game's sound and game states: sounds through SoundManager, menus through MenuManager,
/// the screens over the gameplay through SubMenusManager.
/// </summary>
public class GameManager : SingeltonBase<GameManager> {
    public enum SoundState { BUTTONCLICKSOUND, APPLAUSESOUND, LEVELFAILSOUND, MUTEMUSIC, UNMUTEMUSIC, MUTESOUND, UNMUTESOUND }
    public enum GameState { MAINMENU, LEVELSELECTIONMENU, STORE, UNLOCKALLLEVELS, TWEETDAILOG, LOADING, GAMEPLAYEXIT, SHOWAD, LEVELCOMPLETE, CRASHED, REVIVE }

    public const string UnlockAllLevelsProduct = "unlock_all_levels";

    public void ChangeState(SoundState soundState) {
        SingeltonBase<SoundManager>.Instance.ChangeState(soundState);
    }

    /// <summary>
    /// The sound plays before the state change, so a click is heard even when the state destroys
    /// the current menu.
    /// </summary>
    public void ChangeState(SoundState soundState, GameState gameState) {
        ChangeState(soundState);
        ChangeState(gameState);
    }

    public void ChangeState(GameState gameState) {
        switch (gameState) {
            case GameState.MAINMENU:
                SingeltonBase<MenuManager>.Instance.ShowMenu("MainMenu");
                break;
            case GameState.LEVELSELECTIONMENU:
                SingeltonBase<MenuManager>.Instance.ShowMenu("LevelSelection");
                break;
            case GameState.STORE:
                SingeltonBase<MenuManager>.Instance.ShowMenu("Store");
                break;
            case GameState.LEVELCOMPLETE:
                SingeltonBase<SubMenusManager>.Instance.ShowScreen("LevelComplete");
                break;
            case GameState.CRASHED:
                SingeltonBase<SubMenusManager>.Instance.ShowScreen("LevelCrash");
                break;
            case GameState.TWEETDAILOG:
                SingeltonBase<SubMenusManager>.Instance.ShowScreen("TweetDialog");
                break;
            case GameState.GAMEPLAYEXIT:
                // Found rather than taken from LevelManager.Instance, which would make a new level.
                LevelManager levelManager = FindObjectOfType<LevelManager>();
                if (levelManager) {
                    // The running level goes first, then the manager that held it.
                    Destroy(levelManager.RunningLevel);
                    Destroy(levelManager.gameObject);
                }
                SingeltonBase<SubMenusManager>.Instance.CloseScreens();
                // Gameplay is left at normal speed for whatever screen comes next.
                Time.timeScale = 1;
                break;
            case GameState.SHOWAD:
                TapdaqListener.ShowInterstitial();
                break;
            case GameState.UNLOCKALLLEVELS:
                // The answer comes through the callback. Only a paid answer unlocks all 11 levels
                // of the current episode, written at index episode minus 1 (index 0 for episode
                // 1), and saves them.
                AppStore.Purchase(UnlockAllLevelsProduct, paid => {
                    if (paid) {
                        UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] = Constants.LEVELCOMPLETEREWARDS.Length;
                        UserPrefs.Save();
                    }
                });
                break;
            case GameState.REVIVE:
                LevelManager failedLevel = FindObjectOfType<LevelManager>();
                if (failedLevel) {
                    // Clearing the finished flag and restarting the timer at its full levelTime
                    // lets the failed level go on.
                    failedLevel.isLevelFinished = false;
                }
                if (HUDManager.instance) {
                    HUDManager.instance.timer.ResetTimer();
                }
                break;
        }
    }

    /// <summary>
    /// Only the in-memory total changes, and UserPrefs.Save must run for it to last.
    /// </summary>
    public void AddCoins(int coins) {
        UserPrefs.totalCoins += coins;
    }
}
