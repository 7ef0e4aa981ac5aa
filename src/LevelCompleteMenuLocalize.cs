/*
 * Runs once the level-complete menu appears. Start stops the level timer, hides the gameplay HUD,
 * unlocks the next level of the current episode, pays the level's coin reward, logs analytics and
 * saves. The continue, home and retry buttons do not navigate directly. Each stores its navigation
 * in TapdaqListener.ActionOnCPClick and then switches to the SHOWAD state, so the move happens
 * only when that stored action is invoked. Continue and home advance currentLevel except on the
 * last level, while retry leaves it unchanged. OnDestroy re-enables the HUD.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelCompleteMenuLocalize : MonoBehaviour
{

    public GameObject nextBtn;
    public GameObject homeBtn1;
    public GameObject homebtn2;

    [HideInInspector]
    public GameObject Star1Filled;
    [HideInInspector]
    public GameObject Star2Filled;
    [HideInInspector]
    public GameObject Star3Filled;

    int totalCashInt;

    bool isSoundChanged = false;

    private void OnDestroy()
    {
        SingeltonBase<SubMenusManager>.Instance.EnableHud();
        if (isSoundChanged)
        {
            isSoundChanged = false;
            UserPrefs.isSound = true;
        }
    }

    private void Start()
    {
        // The timer is reached through HUDManager.instance, so it is stopped only when that
        // instance is set.
        if (HUDManager.instance)
        {
            HUDManager.instance.timer.Stop_Timer();
        }

        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.APPLAUSESOUND);
    
        // The last level, one reward a level, hides next and the first home button, and the
        // buttons below never move currentLevel past it.
        if (UserPrefs.currentLevel == Constants.LEVELCOMPLETEREWARDS.Length)
        {
            nextBtn.SetActive(false);
            homeBtn1.SetActive(false);
            homebtn2.SetActive(true);
        }
        else
        {
            nextBtn.SetActive(true);
            homeBtn1.SetActive(true);
            homebtn2.SetActive(false);
        }
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        Debug.Log(UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] + " : " + UserPrefs.currentLevel);
        // unlockLevelsArrays is indexed by currentEpisode - 1, so episodes count from 1. The count
        // rises by one only while it has not passed the played level: a count of 3 on level 3
        // becomes 4, but a count of 5 on level 3 stays 5.
        if (UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1] <= UserPrefs.currentLevel)
        {
            UserPrefs.unlockLevelsArrays[UserPrefs.currentEpisode - 1]++;
        }

        // Rewards are indexed by currentLevel - 1, so level 1 takes LEVELCOMPLETEREWARDS[0]. With
        // 100 there and a timeBonus of 20, the player gets 120 coins, and the progression event
        // logs the same total.
        UserPrefs.LEVELCOMPLETE_TotalCoins = Constants.LEVELCOMPLETEREWARDS[UserPrefs.currentLevel - 1] + UserPrefs.timeBonus;

        //Reward Coins
        totalCashInt = UserPrefs.LEVELCOMPLETE_TotalCoins;
        SingeltonBase<GameManager>.Instance.AddCoins(totalCashInt);

        //Analytics
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "LevelComplete", "indoor", "Level" + UserPrefs.currentLevel, totalCashInt);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelComplete:Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
     
        UserPrefs.Save();
    }

    public void bttnContinueClicked()
    {
        // The lambda is only stored here. The level advance and the move to level selection run
        // later, from TapdaqListener, not in this call.
        TapdaqListener.ActionOnCPClick = () =>
        {
            if (UserPrefs.currentLevel != Constants.LEVELCOMPLETEREWARDS.Length)
            {
                UserPrefs.currentLevel++;
            }
            SingeltonBase<SoundManager>.Instance.StopLevelCompleteSound();
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LEVELSELECTIONMENU);
        };
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
    }

    public void bttnHomeClicked()
    {
        TapdaqListener.ActionOnCPClick = () =>
        {
           if (UserPrefs.currentLevel != Constants.LEVELCOMPLETEREWARDS.Length)
            {
                UserPrefs.currentLevel++;
            }
            // Unlike continue, going home destroys the HUD instead of leaving it for OnDestroy to
            // re-enable.
            SingeltonBase<SubMenusManager>.Instance.DestroyHud();
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        };
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
    }

    public void bttnTweetPressed()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.TWEETDAILOG);

    }

    void playAnimationOnLabels()
    {
    }

    void setEpisodeMessage()
    {
    }
  

    public void bttnRetry()
    {
        TapdaqListener.ActionOnCPClick = () =>
        {
            // Retry leaves currentLevel as it is and resets the time scale to 1. It then
            // instantiates the loading prefab from the Resources path MenusNew/Loading.
            UserPrefs.Save();
            Time.timeScale = 1;
            Resources.UnloadUnusedAssets();
            SingeltonBase<SubMenusManager>.Instance.DestroyHud();
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
            Instantiate(Resources.Load("MenusNew/Loading"));
        };
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
    }
}
