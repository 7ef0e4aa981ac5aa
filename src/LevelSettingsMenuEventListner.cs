/*
 * Backs the settings menu by keeping the sound and music flags in UserPrefs in step with
 * GameManager sound states and the button images. It also records control and graphics choices
 * with analytics events. Opening the menu with sound on mutes music and clears isMusic, and
 * HideMenu restores musicChoice, so ToggleMusic updates musicChoice as well. There are two sets of
 * sound controls: MuteSound and UnmuteSound swap the soundOn and soundOff images, while
 * ToggleSound swaps sprites on soundBtn and also sets AudioListener.volume. The sound and music
 * handlers save UserPrefs right away; the control and graphics handlers do not call Save.
 */
using UnityEngine;
using UnityEngine.UI;



public class LevelSettingsMenuEventListner : MonoBehaviour
{
    [Header("Sound")]
    //Sound Button
    [HideInInspector]
    public Image soundBtn;   
    [HideInInspector]
    public Sprite sprtSoundOn;
    [HideInInspector]
    public Sprite sprtSoundOff;

    [Header("Music")]
    //Music Button
    [HideInInspector]
    public Image musicBtn;
    [HideInInspector]
    public Sprite sprtMusicOn;
    [HideInInspector]
    public Sprite sprtMusicOff;
    
    /// <summary>
    /// Only one of soundOn and soundOff is active at a time, chosen by SetSoundButtonState from
    /// UserPrefs.isSound.
    /// </summary>
    [Header("Sound")]
    //Sound Button
    public Image soundOn;
    public Image soundOff;
    public Sprite sprtSoundOnEnable;
    public Sprite sprtSoundOffEnable;
    public Sprite sprtSoundOnDisable;
    public Sprite sprtSoundOffDisable;

    [HideInInspector]
    public GameObject high;
    [HideInInspector]
    public GameObject med;
    [HideInInspector]
    public GameObject low;
    
    [HideInInspector]
    public GameObject touchControl;
    [HideInInspector]
    public GameObject steerControl;
    [HideInInspector]
    public GameObject tiltControl;

    // The player's music choice, taken on opening and changed by ToggleMusic; the mute while the
    // menu is open does not change it.
    bool musicChoice;
    
	/// <summary>
	/// While sound is on, opening the menu mutes music and sets isMusic to false. HideMenu gives
	/// back the player's music choice, so the two methods must stay paired.
	/// </summary>
	void Start()
	{
        // The choice is read before the mute below, since reading it afterwards would record false
        // whenever sound is on.
        musicChoice = UserPrefs.isMusic;
        // SetSoundButtonState also saves UserPrefs, and that save happens before isMusic is
        // cleared.
        SetSoundButtonState();
        if (UserPrefs.isSound)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
            UserPrefs.isMusic = false;
        }     
    }

    public void InitializeControls()
    {
        // accelerometerFactor holds 0 for steer, 1 for tilt and 2 for touch, as set by the
        // ChangeControlTo methods.
        switch (UserPrefs.accelerometerFactor)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                break;
            default:
                break;

        }

    }
   

    //===============================For Options MENU=====================================
    //Hide Menu
    public void HideMenu()
    {
        Resources.UnloadUnusedAssets();
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND, GameManager.GameState.MAINMENU);
        // The player's music choice comes back; music is unmuted only when sound is on and that
        // choice is on, mirroring the mute in Start.
        UserPrefs.isMusic = musicChoice;
        if (UserPrefs.isSound)
        {
            if (UserPrefs.isMusic)
                SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
            soundBtn.sprite = sprtSoundOn;
        }
        // The menu's Start and its sound buttons saved the muted music; what is restored is saved.
        UserPrefs.Save();
    }

    //Privacy link
    public void OnClickPrivacy()
    {
        Application.OpenURL(Constants.Privacy_LINK);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Privacy Policy");
    }

    //Toggle Sound
    public void MuteSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
        UserPrefs.isSound = false;
        SetSoundButtonState();
        UserPrefs.Save();
    }
    public void UnmuteSound()
    {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
        UserPrefs.isSound = true;
        // Music follows isMusic, which Start set to false if sound was on at opening. So muting
        // and then unmuting sound in the open menu keeps music muted until ToggleMusic or HideMenu
        // changes it.
        if (UserPrefs.isMusic)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
        }
        SetSoundButtonState();
        UserPrefs.Save();

    }
    public void ToggleSound()
    {
        // This path changes only soundBtn's sprite, not the soundOn and soundOff images. After
        // saving, it sets AudioListener.volume to 1 or 0 from the new flag.
        if (UserPrefs.isSound)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTESOUND);
            UserPrefs.isSound = false;
            soundBtn.sprite = sprtSoundOff;
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTESOUND);
            UserPrefs.isSound = true;
            soundBtn.sprite = sprtSoundOn;
        }
        UserPrefs.Save();
        AudioListener.volume = UserPrefs.isSound ? 1 : 0;
    }
    //Toggle music
    public void ToggleMusic()
    {
        // Starting from the false value that Start set, the first toggle unmutes music and turns
        // isMusic on.
        if (UserPrefs.isMusic)
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.MUTEMUSIC);
            UserPrefs.isMusic = false;
            musicBtn.sprite = sprtMusicOff;
        }
        else
        {
            SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.UNMUTEMUSIC);
            UserPrefs.isMusic = true;
            musicBtn.sprite = sprtMusicOn;
        }
        // Copying the new state to musicChoice makes HideMenu restore it instead of the value from
        // opening. For example, turning music off here keeps it off after the menu closes.
        musicChoice = UserPrefs.isMusic;
        UserPrefs.Save();
        AudioListener.volume = UserPrefs.isSound ? 1 : 0;
    }
    void SetSoundButtonState()
    {
        if (UserPrefs.isSound)
        {
            soundOff.gameObject.SetActive(false);
            soundOn.gameObject.SetActive(true);
        }
        else
        {
            soundOff.gameObject.SetActive(true);
            soundOn.gameObject.SetActive(false);
        }
        UserPrefs.Save();
    }

    //CONTROLS
    public void ChangeControlToSteer()
    {
        // The factor is stored in UserPrefs without a save here, and InitializeControls then reads
        // it.
        UserPrefs.accelerometerFactor = 0;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Controls:Steer");
        InitializeControls();
    }
    public void ChangeControlToTilt()
    {
        UserPrefs.accelerometerFactor = 1;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Controls:Tilt");
        InitializeControls();
    }
    public void ChangeControlToTouch()
    {
        UserPrefs.accelerometerFactor = 2;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Controls:Touch");
        InitializeControls();
    }
     
    //High
    public void ChangeRestoHigh()
    {
        // resolution holds 0 for high, 1 for medium and 2 for low. Each choice logs its own design
        // event before ChangeRes is called.
        UserPrefs.resolution = 0;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Graphics:High");
        ChangeRes();
    }
    //Medium
    public void ChangeRestoMed()
    {
        UserPrefs.resolution = 1;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Graphics:Med");
        ChangeRes();
    }
    //Low
    public void ChangeRestoLow()
    {
        UserPrefs.resolution = 2;
        SingeltonBase<GAManager>.Instance.LogDesignEvent("SettingsMenu:Graphics:Low");
        ChangeRes();
    }

    public void ChangeRes()
    {
    }
   
  

}
