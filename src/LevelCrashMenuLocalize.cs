/*
 * Runs when a level fails. Start hides the gameplay HUD, logs a failed progression with a reward
 * of 0 and saves, and OnDestroy brings the HUD back. Exit and retry defer their navigation through
 * TapdaqListener.ActionOnCPClick before switching to SHOWAD, while revive changes state at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelCrashMenuLocalize : MonoBehaviour
{

    private void OnDestroy()
    {
        SingeltonBase<SubMenusManager>.Instance.EnableHud();
    }
    // Use this for initialization
    void Start()
    {
        
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        //Analytics
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Fail, "LevelFail", "indoor", "Level" + UserPrefs.currentLevel, 0);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelFailed:Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
       
        UserPrefs.Save();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

   
    //Exit Game
    public void bttnContinue()
    {
        // The stored exit action raises UserPrefs.adCounter and sets the vehicle engine source's
        // volume to 0 before leaving gameplay for the main menu; none of it runs in this call.
        TapdaqListener.ActionOnCPClick = () =>
        {    UserPrefs.adCounter++;
            SingeltonBase<SoundManager>.Instance.vehicleEngineSoundSource.volume = 0;
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.GAMEPLAYEXIT);
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        };
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
    }
    //Retry
    public void bttnRetry()
    {
        // The stored steps match retry on the level-complete menu: save, time scale back to 1, HUD
        // destroyed, loading prefab instantiated.
        TapdaqListener.ActionOnCPClick = () =>
        {  UserPrefs.Save();
            Time.timeScale = 1;
            Resources.UnloadUnusedAssets();
            SingeltonBase<SubMenusManager>.Instance.DestroyHud();
            Resources.UnloadUnusedAssets();
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.LOADING);
            Instantiate(Resources.Load("MenusNew/Loading"));
        };
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.GameState.SHOWAD);
    }

    //Revive
    public void btnRevive()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.REVIVE);
        // Destroying the menu here triggers OnDestroy, so the HUD is re-enabled for the revived
        // run.
        Destroy(this.gameObject);
    }

}
