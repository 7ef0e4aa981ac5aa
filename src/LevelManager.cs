/*
 * Loads the level prefab for UserPrefs.currentLevel from Resources, stores its name in
 * UserPrefs.levelName, and logs start events through the GAManager singleton. Completion and
 * failure share the isLevelFinished flag, so only the first of either call schedules its result
 * two seconds later. That result hides the HUD through SubMenusManager and moves GameManager into
 * the complete or crashed state with its matching sound.
 */
using GameAnalyticsSDK;
using UnityEngine;

public class LevelManager : MonoBehaviour
{

    public enum Name
    {
        LegCutWound,
        GlassRemoval,
        BurntSkin,
        AppendixSurgery,
        KidneyStonesRemoval,
        RealScolisisSurgery,
        CardiacArrest,
        LegGlassRemoval,
        LegBurnt,
        BackBurnt,
        ForeArmInjury
    }

    /// <summary>
    /// _instance is assigned only by the Instance getter below; Start does not set it.
    /// </summary>
    public static LevelManager _instance;
    public bool isLevelFinished;
    public GameObject RunningLevel;

    public static LevelManager Instance
    {
        get
        {
            // The first access searches the scene, and only when no LevelManager is found does it
            // create a new object named LevelManager and add this component.
            if (_instance == null)
            {
                _instance = FindObjectOfType<LevelManager>();
                if (_instance == null)
                {
                    GameObject go = new GameObject("LevelManager");
                    _instance = go.AddComponent<LevelManager>();
                }
            }
            return _instance;
        }
    }
    // Use this for initialization
    void Start()
    {
        InitializeLevel();
    }
    void InitializeLevel()
    {        
        // The progression start event is sent before the switch, so it is logged even for a level
        // number that has no case.
        SingeltonBase<GAManager>.Instance.LogProgressionEvent(GAProgressionStatus.Start, "LevelStart", "indoor", "Level" + UserPrefs.currentLevel, 0);
        
        // Level numbers do not follow the prefab names: 3 loads the forearm prefab, 4 the Level3
        // burn prefab, and 5 scoliosis. A number with no case leaves RunningLevel and levelName
        // unchanged.
        switch (UserPrefs.currentLevel)
        {
            case 1:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/Level1", typeof(GameObject)));
                UserPrefs.levelName = Name.LegCutWound;
                // The string is built after levelName is set, so level 1 logs
                // "LevelStart:Level1:NameLegCutWound".
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 2:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/Level2", typeof(GameObject)));
                UserPrefs.levelName = Name.GlassRemoval;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 4:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/Level3", typeof(GameObject)));
                UserPrefs.levelName = Name.BurntSkin;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 7:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/Level3 - Leg Burn", typeof(GameObject)));
                UserPrefs.levelName = Name.LegBurnt;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 6:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/Level2 - Leg glass Surgery", typeof(GameObject)));
                UserPrefs.levelName = Name.LegGlassRemoval;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 9:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/Level4 Appemdix", typeof(GameObject)));
                UserPrefs.levelName = Name.AppendixSurgery;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 10:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/LevelKidney", typeof(GameObject)));
                UserPrefs.levelName = Name.KidneyStonesRemoval;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 11:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/Level3 - Back Burn", typeof(GameObject)));
                UserPrefs.levelName = Name.BackBurnt;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 3:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/Level1 Forearm Surgery", typeof(GameObject)));
                UserPrefs.levelName = Name.ForeArmInjury;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 5:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/RealScoliosis", typeof(GameObject)));
                UserPrefs.levelName = Name.RealScolisisSurgery;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
            case 8:
                RunningLevel = (GameObject)Instantiate(Resources.Load("Levels/LevelCardicArrest", typeof(GameObject)));
                UserPrefs.levelName = Name.CardiacArrest;
                SingeltonBase<GAManager>.Instance.LogDesignEvent("LevelStart" + ":Level" + UserPrefs.currentLevel + ":Name" + UserPrefs.levelName);
                break;
        }
    }
    public void levelCompleted()
    {
        // Saving runs on every call, even after the level has already finished.
        UserPrefs.Save();
        // The flag is shared with levelFailed, so a completion that arrives after a failure is
        // ignored, and the reverse as well.
        if (!isLevelFinished)
        {
            isLevelFinished = true;
            // Invoke finds the method by its name string, so levelComplete must keep exactly this
            // name.
            Invoke("levelComplete", 2f);
        }
    }

    public void levelFailed()
    {
        if (!isLevelFinished)
        {
            isLevelFinished = true;
            Invoke("levelFail", 2f);
        }
    }

    void levelComplete()
    {
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.APPLAUSESOUND, GameManager.GameState.LEVELCOMPLETE);
        // Stops the first Timer found in the scene; levelFail does not stop it.
        FindObjectOfType<Timer>().stop = true;
    }
    void levelFail()
    {
        SingeltonBase<SubMenusManager>.Instance.DisableHud();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.LEVELFAILSOUND, GameManager.GameState.CRASHED);
    }
}
