/*
 * Drives the game's level flow, end screens, level selection, settings and sound, and checks what
 * each player action leaves behind. Most tests build a small scene, change GameManager state or
 * call a menu's button handler directly, then advance time with Host.Frame or Host.Run before
 * asserting. Screens are looked up by their instantiated names with the (Clone) suffix.
 * Persistence is checked with Host.Reset followed by UserPrefs.Load, so values that are only held
 * in memory fail those assertions.
 */
using Store;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManager.GameState;
using Sound = GameManager.SoundState;

public class GameFlowTests : SceneTest {
    /// <summary>
    /// Each access goes through SingeltonBase, so every test here drives whichever GameManager that
    /// base currently holds.
    /// </summary>
    static GameManager Game { get { return SingeltonBase<GameManager>.Instance; } }

    /// <summary>
    /// GameObject.Find returns only active objects, so a screen that exists but is hidden counts as
    /// not shown.
    /// </summary>
    static bool Shown(string name) {
        return GameObject.Find(name) != null;
    }

    /// <summary>
    /// Registers a LevelComplete prefab whose three buttons start inactive, so a test can see which
    /// ones the menu switches on. It then reaches the screen through the LEVELCOMPLETE state and
    /// looks it up after one frame.
    /// </summary>
    static LevelCompleteMenuLocalize CompleteScreen() {
        Host.RegisterPrefab("MenusNew/LevelComplete", () => {
            GameObject root = new GameObject("LevelComplete");
            LevelCompleteMenuLocalize menu = root.AddComponent<LevelCompleteMenuLocalize>();
            menu.nextBtn = Obj("Next", root, false);
            menu.homeBtn1 = Obj("Home1", root, false);
            menu.homebtn2 = Obj("Home2", root, false);
            return root;
        });
        Game.ChangeState(State.LEVELCOMPLETE);
        Host.Frame();
        return Object.FindObjectOfType<LevelCompleteMenuLocalize>();
    }

    /// <summary>
    /// Only registers the crash prefab and leaves the state alone, so a test can let the level's
    /// own failure path open the screen.
    /// </summary>
    static void RegisterCrashScreen() {
        Host.RegisterPrefab("MenusNew/LevelCrash", () => {
            GameObject root = new GameObject("LevelCrash");
            root.AddComponent<LevelCrashMenuLocalize>();
            return root;
        });
    }

    /// <summary>
    /// Opens the crash screen at once by forcing the CRASHED state, rather than waiting on
    /// levelFailed.
    /// </summary>
    static LevelCrashMenuLocalize CrashScreen() {
        RegisterCrashScreen();
        Game.ChangeState(State.CRASHED);
        Host.Frame();
        return Object.FindObjectOfType<LevelCrashMenuLocalize>();
    }

    [Fact]
    public void LoadLevel_InstantiatesTheCurrentLevelsPrefab_AndLogsItsStart() {
        // Level 3 is loaded with a prefab named after the forearm level. The assertions expect
        // UserPrefs.levelName to be ForeArmInjury and the start log line to carry Level3.
        LevelManager manager = Level(3, "Level1 Forearm Surgery");

        Assert.Equal("Level1 Forearm Surgery(Clone)", manager.RunningLevel.name);
        Assert.Equal(LevelManager.Name.ForeArmInjury, UserPrefs.levelName);
        Assert.True(Logged("Start LevelStart:indoor:Level3"));
    }

    [Fact]
    public void Completion_ShowsTheCompleteScreenTwoSecondsLater_StopsTheTimer_AndALaterFailIsIgnored() {
        HUDManager hud = Hud();
        LevelManager manager = Level(1, "Level1");

        manager.levelCompleted();
        // The complete screen must not be there at 1.9 seconds and must be there by 2.1, which
        // pins the delay near two seconds.
        Host.Run(1.9f);
        Assert.False(Shown("LevelComplete(Clone)"));
        Host.Run(0.2f);
        Assert.True(Shown("LevelComplete(Clone)"));
        Assert.True(hud.timer.stop);
        Assert.False(hud.GetComponent<Canvas>().enabled);

        // Once completion has been handled, a failure must not bring up the crash screen, even
        // after waiting longer than that delay.
        manager.levelFailed();
        Host.Run(2.5f);
        Assert.False(Shown("LevelCrash(Clone)"));
    }

    [Fact]
    public void Failure_WinsWhenItComesFirst() {
        Hud();
        LevelManager manager = Level(1, "Level1");

        // Failing and then completing before any time passes must end in the crash screen only, so
        // whichever outcome comes first is kept.
        manager.levelFailed();
        manager.levelCompleted();
        Host.Run(2.1f);

        Assert.True(Shown("LevelCrash(Clone)"));
        Assert.False(Shown("LevelComplete(Clone)"));
    }

    [Fact]
    public void CompleteScreen_UnlocksTheNextLevel_SavesRewardAndTimeBonus_AndContinueGoesToLevelSelection() {
        HUDManager hud = Hud();
        hud.Timer_Hud.SetActive(true);
        LevelManager manager = Level(3, "Level1 Forearm Surgery");
        // Progress is set to exactly the level being played, so finishing it should raise it by
        // one, from 3 to 4.
        UserPrefs.unlockLevelsArrays[0] = 3;
        // The timer is full at 02:00, as the revive test shows, so ten seconds off leaves about
        // 110. That matches the 109 to 110 range asserted for the time bonus.
        Host.Run(10f);

        LevelCompleteMenuLocalize menu = CompleteScreen();
        Assert.Equal(4, UserPrefs.unlockLevelsArrays[0]);
        Assert.InRange(UserPrefs.timeBonus, 109, 110);
        // Coins are expected to equal 140 plus the bonus, so both amounts are added by the time
        // the complete screen is up.
        Assert.Equal(140 + UserPrefs.timeBonus, UserPrefs.totalCoins);
        Assert.True(menu.nextBtn.activeSelf);

        // Continue is expected to move currentLevel on to 4 and destroy the running level. After a
        // frame, the complete screen is gone, level selection is shown and an ad network line has
        // been logged.
        menu.bttnContinueClicked();
        Host.Frame();
        Assert.Equal(4, UserPrefs.currentLevel);
        Assert.True(manager == null);
        Assert.False(Shown("LevelComplete(Clone)"));
        Assert.True(Shown("LevelSelection(Clone)"));
        Assert.True(Logged("Ad network"));

        int coins = UserPrefs.totalCoins;
        // Reset followed by Load proves the unlock and the coin total were written out, not only
        // held in memory.
        Host.Reset();
        UserPrefs.Load();
        Assert.Equal(4, UserPrefs.unlockLevelsArrays[0]);
        Assert.Equal(coins, UserPrefs.totalCoins);
    }

    [Fact]
    public void CompleteScreen_OnLevel11_HidesNext_AndContinueKeepsTheLevel() {
        Hud();
        // Level 11 behaves as the last level: Next stays hidden, the second home button shows, and
        // Continue leaves currentLevel at 11.
        Level(11, "Level3 - Back Burn");

        LevelCompleteMenuLocalize menu = CompleteScreen();
        Assert.False(menu.nextBtn.activeSelf);
        Assert.True(menu.homebtn2.activeSelf);
        menu.bttnContinueClicked();
        Assert.Equal(11, UserPrefs.currentLevel);
    }

    [Fact]
    public void CompleteScreen_ReplayingALowerLevel_UnlocksNothing() {
        Hud();
        Level(2, "Level2");
        // Progress is already past the replayed level, so completing level 2 must leave it at 5.
        UserPrefs.unlockLevelsArrays[0] = 5;

        CompleteScreen();
        Assert.Equal(5, UserPrefs.unlockLevelsArrays[0]);
    }

    [Fact]
    public void CompleteScreen_TweetShowsItsDialog_AndHomeDestroysTheHudForTheMainMenu() {
        Hud();
        Level(3, "Level1 Forearm Surgery");
        LevelCompleteMenuLocalize menu = CompleteScreen();

        // Tweet opens its dialog. Home then, after a frame, has removed the HUD and shown the main
        // menu, and currentLevel is 4 here as well.
        menu.bttnTweetPressed();
        Assert.True(Shown("TweetDialog(Clone)"));
        menu.bttnHomeClicked();
        Host.Frame();
        Assert.False(Shown("HUD"));
        Assert.True(Shown("MainMenu(Clone)"));
        Assert.Equal(4, UserPrefs.currentLevel);
    }

    [Fact]
    public void ShowAd_RunsTheStoredActionOnce() {
        int runs = 0;
        // The counter shows the stored action runs on the first SHOWAD change and not again on a
        // repeated one.
        TapdaqListener.ActionOnCPClick = () => runs++;

        Game.ChangeState(State.SHOWAD);
        Game.ChangeState(State.SHOWAD);
        Assert.Equal(1, runs);
    }

    [Fact]
    public void FailScreen_ContinueCountsTheAd_SilencesTheEngine_AndLeavesForTheMainMenu() {
        Hud();
        LevelManager manager = Level(1, "Level1");
        LevelCrashMenuLocalize menu = CrashScreen();

        // Continue on the fail screen is expected to bring adCounter to 1 and set the engine audio
        // volume to zero. After a frame, the level is destroyed and the main menu is shown.
        menu.bttnContinue();
        Host.Frame();
        Assert.Equal(1, UserPrefs.adCounter);
        Assert.Equal(0f, SoundManager.Instance.vehicleEngineSoundSource.volume);
        Assert.True(manager == null);
        Assert.True(Shown("MainMenu(Clone)"));
    }

    [Fact]
    public void FailScreen_RetryReloadsTheSameLevel() {
        Hud();
        Level(2, "Level2");
        LevelCrashMenuLocalize menu = CrashScreen();
        // Time is frozen first, so the assertion below shows that Retry itself puts timeScale back
        // to 1.
        Time.timeScale = 0;

        // Retry shows the Loading screen without waiting a frame and keeps currentLevel at 2, so
        // the same level is loaded.
        menu.bttnRetry();
        Assert.True(Shown("Loading(Clone)"));
        Assert.Equal(2, UserPrefs.currentLevel);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void Revive_LetsTheFailedLevelFinishAgain_WithTheTimerFull() {
        HUDManager hud = Hud();
        hud.Timer_Hud.SetActive(true);
        LevelManager manager = Level(1, "Level1");
        RegisterCrashScreen();
        // Five seconds pass before failing, so a full 02:00 after revive shows the timer was reset
        // rather than resumed.
        Host.Run(5f);
        manager.levelFailed();
        Host.Run(2.1f);

        // Revive hides the crash screen and enables the HUD canvas; the timer text shows the reset
        // value one frame later.
        Object.FindObjectOfType<LevelCrashMenuLocalize>().btnRevive();
        Host.Frame();
        Assert.False(Shown("LevelCrash(Clone)"));
        Assert.True(hud.GetComponent<Canvas>().enabled);
        Host.Frame();
        Assert.Equal("02:00", hud.timer.timerText.text);
        // A completion after revive is accepted, so the earlier failure no longer blocks the
        // complete screen.
        manager.levelCompleted();
        Host.Run(2.1f);
        Assert.True(Shown("LevelComplete(Clone)"));
    }

    [Fact]
    public void Timer_CountsOnlyWhileShown_AndAtZeroFailsTheLevel() {
        HUDManager hud = Hud();
        // ResetTimer applies the three-second level time, which keeps the countdown short.
        hud.timer.levelTime = 3f;
        hud.timer.ResetTimer();
        Level(1, "Level1");

        // Four seconds with Timer_Hud inactive must neither run the timer out nor stop it.
        Host.Run(4f);
        Assert.False(hud.timer.stop);
        hud.Timer_Hud.SetActive(true);
        // 1.5 of the 3 seconds counted leaves 1.5, which the text shows as 00:02.
        Host.Run(1.5f);
        Assert.Equal("00:02", hud.timer.timerText.text);
        // Another 1.6 seconds passes zero and stops the timer; the crash screen is there two
        // seconds after that.
        Host.Run(1.6f);
        Assert.True(hud.timer.stop);
        Host.Run(2f);
        Assert.True(Shown("LevelCrash(Clone)"));
    }

    /// <summary>
    /// Builds a level selection menu with two page panels and a scroll view set to the top. The
    /// unlock progress is stored before the object is activated and a frame is run, so it is
    /// already in place when the menu is first shown.
    /// </summary>
    static LevelSelectionMenuManager Selection(int unlocked) {
        UserPrefs.unlockLevelsArrays[0] = unlocked;
        GameObject root = Obj("Levels");
        LevelSelectionMenuManager menu = root.AddComponent<LevelSelectionMenuManager>();
        menu.panels = new[] { Obj("Panel0", root), Obj("Panel1", root) };
        menu.LevelsGrid = root.AddComponent<ScrollRect>();
        menu.LevelsGrid.verticalNormalizedPosition = 1f;
        root.SetActive(true);
        Host.Frame();
        return menu;
    }

    [Fact]
    public void LevelSelection_ShowsTheProgressPanel_AndPagesWithASlide() {
        // With nine levels unlocked, the second page is the one shown and the list is scrolled to
        // the bottom.
        LevelSelectionMenuManager menu = Selection(9);
        Assert.False(menu.panels[0].activeSelf);
        Assert.True(menu.panels[1].activeSelf);
        Assert.Equal(0f, menu.LevelsGrid.verticalNormalizedPosition);

        // RightPanel switches to the first page, starts it 700 to the right and slides it back to
        // 0. It is partway after half a second and in place by 1.5 seconds.
        menu.RightPanel();
        Assert.True(menu.panels[0].activeSelf);
        Assert.False(menu.panels[1].activeSelf);
        Assert.Equal(700f, menu.panels[0].transform.localPosition.x);
        Host.Run(0.5f);
        Assert.InRange(menu.panels[0].transform.localPosition.x, 1f, 699f);
        Host.Run(1f);
        Assert.Equal(0f, menu.panels[0].transform.localPosition.x);

        // LeftPanel mirrors this, starting the second page at -700.
        menu.LeftPanel();
        Assert.True(menu.panels[1].activeSelf);
        Assert.Equal(-700f, menu.panels[1].transform.localPosition.x);
    }

    [Theory]
    [InlineData(2, 1f)]
    [InlineData(5, 0.7f)]
    public void LevelSelection_ScrollsToTheProgress(int unlocked, float position) {
        // Two unlocked levels keep the list at the top (1), while five scroll it to 0.7.
        Assert.Equal(position, Selection(unlocked).LevelsGrid.verticalNormalizedPosition);
    }

    [Fact]
    public void LevelSelection_BackReturnsToThePreviousMenu_AndShopOpensTheStore() {
        // The menu stack holds MainMenu and then LevelSelection, so Back has a previous menu to
        // return to.
        MenuManager menus = SingeltonBase<MenuManager>.Instance;
        menus.ShowMenu("MainMenu");
        menus.ShowMenu("LevelSelection");
        LevelSelectionMenuManager menu = Selection(1);

        menu.Back();
        Host.Frame();
        Assert.True(Shown("MainMenu(Clone)"));
        Assert.False(Shown("LevelSelection(Clone)"));
        // Shop opens the Store screen after a frame.
        menu.Shop();
        Host.Frame();
        Assert.True(Shown("Store(Clone)"));
    }

    [Fact]
    public void UnlockAll_IsRefusedWhileUnpaid_AndUnlocksEveryLevelOncePaid() {
        LevelSelectionMenuManager menu = Selection(2);

        // Without the purchase, UnlockAllLevels leaves progress at 2.
        menu.UnlockAllLevels();
        Assert.Equal(2, UserPrefs.unlockLevelsArrays[0]);

        // Once the product is marked paid, progress jumps to 11, the last level in these tests,
        // and survives a reload.
        AppStore.SetPaid(GameManager.UnlockAllLevelsProduct);
        menu.UnlockAllLevels();
        Assert.Equal(11, UserPrefs.unlockLevelsArrays[0]);
        Host.Reset();
        UserPrefs.Load();
        Assert.Equal(11, UserPrefs.unlockLevelsArrays[0]);
    }

    /// <summary>
    /// Builds the settings menu with its sound on and off images, its sound and music buttons, and
    /// a named music-on sprite, so the button's sprite can be checked by name.
    /// </summary>
    static LevelSettingsMenuEventListner Settings() {
        GameObject root = Obj("Settings");
        LevelSettingsMenuEventListner settings = root.AddComponent<LevelSettingsMenuEventListner>();
        settings.soundOn = Add<Image>("On", root);
        settings.soundOff = Add<Image>("Off", root);
        settings.soundBtn = Add<Image>("Sound", root);
        settings.musicBtn = Add<Image>("Music", root);
        settings.sprtMusicOn = new Sprite { name = "musicOn" };
        root.SetActive(true);
        Host.Frame();
        return settings;
    }

    [Fact]
    public void Settings_ChoicesAreKeptAcrossARestart_AndPrivacyOpensItsPage() {
        LevelSettingsMenuEventListner settings = Settings();
        // Music starts muted in this fresh scene, so the first ToggleMusic turns it on.
        Assert.True(SoundManager.Instance.musicSource.mute);

        settings.ToggleMusic();
        Assert.False(SoundManager.Instance.musicSource.mute);
        Assert.Equal("musicOn", settings.musicBtn.sprite.name);
        // Tilt control and low resolution are saved as accelerometerFactor 1 and resolution 2,
        // which are checked after the reload.
        settings.ChangeControlToTilt();
        settings.ChangeRestoLow();
        settings.MuteSound();
        Assert.True(settings.soundOff.gameObject.activeSelf);
        Assert.False(settings.soundOn.gameObject.activeSelf);
        // Privacy opens Constants.Privacy_LINK, which is seen here only through the log.
        settings.OnClickPrivacy();
        Assert.True(Logged("OpenURL: " + Constants.Privacy_LINK));

        Host.Reset();
        UserPrefs.Load();
        Assert.False(UserPrefs.isSound);
        Assert.True(UserPrefs.isMusic);
        Assert.Equal(1, UserPrefs.accelerometerFactor);
        Assert.Equal(2, UserPrefs.resolution);
    }

    [Fact]
    public void Settings_SoundBackOn_KeepsTheSeparateMusicChoice_ToggleSetsTheVolume_AndClosingGivesBackAndSavesTheMusicChoice() {
        LevelSettingsMenuEventListner settings = Settings();

        // Toggling sound from its start state sets AudioListener.volume to 0.
        settings.ToggleSound();
        Assert.Equal(0f, AudioListener.volume);
        // Turning sound back on leaves music muted while the menu is open. Closing with HideMenu
        // unmutes it and stores isMusic as true.
        settings.UnmuteSound();
        Assert.True(UserPrefs.isSound);
        Assert.True(SoundManager.Instance.musicSource.mute);
        settings.HideMenu();
        Assert.False(SoundManager.Instance.musicSource.mute);
        Host.Reset();
        UserPrefs.Load();
        Assert.True(UserPrefs.isMusic);

        settings = Settings();
        // Muting sound and closing must not turn off the separate music choice.
        settings.MuteSound();
        settings.HideMenu();
        Host.Reset();
        UserPrefs.Load();
        Assert.True(UserPrefs.isMusic);
        // With music set off directly, closing keeps it muted and isMusic false. A ToggleMusic
        // before closing saves it as true.
        UserPrefs.isSound = true;
        UserPrefs.isMusic = false;
        settings = Settings();
        settings.HideMenu();
        Assert.True(SoundManager.Instance.musicSource.mute);
        Assert.False(UserPrefs.isMusic);
        settings.ToggleMusic();
        settings.HideMenu();
        Assert.True(UserPrefs.isMusic);
    }

    [Fact]
    public void SoundStates_ClickApplauseAndMusic_GoThroughTheSoundManager() {
        SoundManager sounds = SoundManager.Instance;
        // The SoundManager.Instance shortcut and the generic singleton give the same object.
        Assert.Same(sounds, SingeltonBase<SoundManager>.Instance);
        sounds.buttonClickSound = new AudioClip { name = "click" };

        // The click sound is seen through the log, and applause plays on the effects source until
        // StopLevelCompleteSound. The mute and unmute states set musicSource.mute.
        Game.ChangeState(Sound.BUTTONCLICKSOUND);
        Assert.True(Logged("plays click"));
        Game.ChangeState(Sound.APPLAUSESOUND);
        Assert.True(sounds.effectsSource.isPlaying);
        sounds.StopLevelCompleteSound();
        Assert.False(sounds.effectsSource.isPlaying);
        Game.ChangeState(Sound.MUTEMUSIC);
        Assert.True(sounds.musicSource.mute);
        Game.ChangeState(Sound.UNMUTEMUSIC);
        Assert.False(sounds.musicSource.mute);
    }

    [Fact]
    public void Effects_StaySilentWhileSoundIsOff() {
        SoundManager sounds = SoundManager.Instance;
        sounds.swipeSound = new AudioClip { name = "swipe" };

        // With isSound off, neither the swipe nor the applause plays; turning sound back on lets
        // the next swipe through.
        UserPrefs.isSound = false;
        sounds.PlaySwipeSound();
        Game.ChangeState(Sound.APPLAUSESOUND);
        Assert.False(Logged("plays swipe"));
        Assert.False(sounds.effectsSource.isPlaying);
        UserPrefs.isSound = true;
        sounds.PlaySwipeSound();
        Assert.True(Logged("plays swipe"));
    }
}
