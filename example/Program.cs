/*
 * Registers BuildLevel and BuildLevelComplete with Host under the two prefab paths, builds the HUD
 * directly, and adds a LevelManager with level 8 as the current level. From then on Main acts only
 * through onClick events, the drag handlers and slider values. Host.Run advances time between
 * steps, so coroutines and the timer can move on. BuildLevel leaves the controls Main needs in
 * static fields, and the closing printouts show the coins and unlocks the run left in UserPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: plays Unity's part for one play-through of level 8, the cardiac-arrest level. It builds in
/// code what the level's prefab, the level-complete screen's prefab and the HUD hold, then does what a
/// player does through the scripts' own handlers, stepping frames between.
/// </summary>
public static class Program {
    /// <summary>
    /// Filled only by BuildLevel and null until it runs, so Main touches them only after the first
    /// Host.Run.
    /// </summary>
    static Button startButton, shockButton, endButton;
    static DragHandlerCardicArrest[] pads;
    static ItemToBePlacedcardicArrest[] slots;
    static Button[] switches;
    static Slider horizontalSlider, verticalSlider;

    /// <summary>
    /// The active flag is set after parenting, so a child made inactive stays hidden even when its
    /// parent is shown later.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true) {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// A sprite with nothing but a name, which is enough to tell the machine and shock images apart
    /// in this run.
    /// </summary>
    static Sprite Art(string name) {
        return new Sprite { name = name };
    }

    static GameObject BuildLevel() {
        GameObject root = new GameObject("LevelCardicArrest");
        ApendixManager apendix = root.AddComponent<ApendixManager>();

        DialogueSystem dialogue = Child(root, "Dialogue").AddComponent<DialogueSystem>();
        dialogue.dialogueText = Child(dialogue.gameObject, "DialogueText").AddComponent<Text>();
        dialogue.dialogues = new[] { "The patient's heart has stopped.", "Shock the heart.", "Now bring the machine up." };
        dialogue.nextDialogueButton = Child(dialogue.gameObject, "NextDialogue");
        dialogue.startSurgeryButton = Child(dialogue.gameObject, "StartSurgery");
        startButton = dialogue.startSurgeryButton.AddComponent<Button>();
        dialogue.startSurgeryButton.AddComponent<ButtonEvent>();
        // Pressing the start button is what hands the player from the dialogue to the surgery
        // panels.
        startButton.onClick.AddListener(apendix.StartSurgery);

        GameObject padsPanel = Child(root, "PadsPanel", false);
        GameObject machinePanel = Child(root, "MachinePanel", false);
        // Both panels start inactive, with the pads panel first and the machine panel second.
        apendix.panels = new[] { padsPanel, machinePanel };
        apendix.gameEndPanel = Child(root, "EndPanel", false);
        endButton = Child(apendix.gameEndPanel, "EndButton").AddComponent<Button>();
        endButton.onClick.AddListener(apendix.LevelEnd);

        GameObject tray = Child(padsPanel, "Tray");
        GameObject shockButtonObject = Child(padsPanel, "ShockButton", false);
        shockButton = shockButtonObject.AddComponent<Button>();
        Image shockImage = Child(padsPanel, "ShockImage", false).AddComponent<Image>();
        pads = new DragHandlerCardicArrest[2];
        slots = new ItemToBePlacedcardicArrest[2];
        for (int i = 0; i < 2; i++) {
            pads[i] = Child(tray, "Pad" + (i + 1)).AddComponent<DragHandlerCardicArrest>();
            // Pads sit in the tray at x 0 and 100, and their slots sit at (300, 400) and (500,
            // 400).
            pads[i].transform.localPosition = new Vector3(100 * i, 0, 0);
            slots[i] = Child(padsPanel, "Pad" + (i + 1)).AddComponent<ItemToBePlacedcardicArrest>();
            slots[i].transform.localPosition = new Vector3(300 + 200 * i, 400, 0);
            // Both slots share one shock button and one shock image.
            slots[i].shockButton = shockButtonObject;
            slots[i].shockImage = shockImage;
            slots[i].shockSprites = new[] { Art("Shock1"), Art("Shock2"), Art("Shock3") };
            slots[i].dialogue = dialogue;
        }
        // Only the first slot's HeartEffects answers the shock button.
        shockButton.onClick.AddListener(slots[0].HeartEffects);

        horizontalSlider = Child(machinePanel, "HorizontalSlider").AddComponent<Slider>();
        verticalSlider = Child(machinePanel, "VerticalSlider").AddComponent<Slider>();
        // The sliders cannot be moved by hand at first, while only the horizontal slider's
        // animation object is shown.
        horizontalSlider.interactable = verticalSlider.interactable = false;
        GameObject horizontalSliderAnim = Child(machinePanel, "HorizontalSliderAnim");
        GameObject verticalSliderAnim = Child(machinePanel, "VerticalSliderAnim", false);
        Image machineImage = Child(machinePanel, "MachineImage").AddComponent<Image>();
        switches = new Button[3];
        CardicArrestButtons[] switchScripts = new CardicArrestButtons[3];
        for (int i = 0; i < 3; i++) {
            GameObject switchObject = Child(machinePanel, "Switch" + (i + 1));
            switches[i] = switchObject.AddComponent<Button>();
            switchObject.AddComponent<Image>();
            CardicArrestButtons buttons = switchScripts[i] = switchObject.AddComponent<CardicArrestButtons>();
            buttons.tick = Child(switchObject, "Tick", false);
            buttons.imageToreplace = machineImage;
            buttons.horizontalSlider = horizontalSlider;
            buttons.verticalSlider = verticalSlider;
            buttons.horizontalSliderAnim = horizontalSliderAnim;
            buttons.verticalSliderAnim = verticalSliderAnim;
            buttons.dialogue = dialogue;
            Sprite switchedOn = Art("MachineOn" + (i + 1));
            // buttons and switchedOn are declared inside the loop, so each lambda keeps its own
            // switch script and sprite rather than the last iteration's.
            switches[i].onClick.AddListener(() => buttons.SwitchOn(switchedOn));
        }
        // Both sliders report to the first switch's script, and the lambdas ignore the new value
        // itself.
        horizontalSlider.onValueChanged.AddListener(value => switchScripts[0].SliderValChange());
        verticalSlider.onValueChanged.AddListener(value => switchScripts[0].SliderValChange1());
        return root;
    }

    static GameObject BuildLevelComplete() {
        GameObject root = new GameObject("LevelComplete");
        LevelCompleteMenuLocalize menu = root.AddComponent<LevelCompleteMenuLocalize>();
        menu.nextBtn = Child(root, "NextButton");
        menu.homeBtn1 = Child(root, "HomeButton1");
        menu.homebtn2 = Child(root, "HomeButton2");
        // Only the next button gets a Button, because it is the one Main presses.
        menu.nextBtn.AddComponent<Button>().onClick.AddListener(menu.bttnContinueClicked);
        return root;
    }

    static void BuildHud() {
        GameObject hud = new GameObject("HUD");
        // Kept inactive until every field is set, so the components wake with their references
        // already in place.
        hud.SetActive(false);
        hud.AddComponent<Canvas>();
        HUDManager manager = hud.AddComponent<HUDManager>();
        // Timer counts down only while its text is active in the hierarchy, so no time passes
        // until this panel is shown.
        manager.Timer_Hud = Child(hud, "TimerHud", false);
        manager.timer = hud.AddComponent<Timer>();
        manager.timer.timerText = Child(manager.Timer_Hud, "TimerText").AddComponent<Text>();
        manager.MessageBox = Child(hud, "MessageBox");
        MessageBox messageBox = manager.MessageBox.AddComponent<MessageBox>();
        messageBox.messageBoxRect = Child(manager.MessageBox, "MessageRect", false);
        messageBox.text = Child(messageBox.messageBoxRect, "MessageText").AddComponent<Text>();
        hud.SetActive(true);
    }

    /// <summary>
    /// Follows the event order of a real drag: the begin, a move to the slot, the drop on the slot
    /// and then the end, since Unity calls OnDrop before OnEndDrag.
    /// </summary>
    static void DragPad(int i) {
        PointerEventData pointer = new PointerEventData();
        pads[i].OnBeginDrag(pointer);
        // Screen units equal world units here, so the pointer lands exactly on the slot.
        Input.mousePosition = slots[i].transform.position;
        pads[i].OnDrag(pointer);
        slots[i].OnDrop(pointer);
        pads[i].OnEndDrag(pointer);
        Host.Run(0.5f);
    }

    public static void Main() {
        Host.Reset();
        // With no saved prefs, Load falls back to its defaults: sound and music on, level 1, one
        // unlocked level and 0 coins.
        PlayerPrefs.DeleteAll();
        UserPrefs.Load();
        // A player who has reached level 8.
        UserPrefs.unlockLevelsArrays[0] = 8;
        Host.RegisterPrefab("Levels/LevelCardicArrest", BuildLevel);
        Host.RegisterPrefab("MenusNew/LevelComplete", BuildLevelComplete);
        BuildHud();

        UserPrefs.currentLevel = 8;
        new GameObject("LevelManager").AddComponent<LevelManager>();
        // The level is built and started during this half second.
        Host.Run(0.5f);

        startButton.onClick.Invoke();
        Host.Run(1f);
        DragPad(0);
        DragPad(1);
        shockButton.onClick.Invoke();
        // Four seconds give the shock's effects time to play before the machine panel is used.
        Host.Run(4f);
        foreach (Button switchButton in switches) {
            switchButton.onClick.Invoke();
            Host.Run(0.6f);
        }
        // Setting value fires onValueChanged, which reaches the first switch's SliderValChange.
        horizontalSlider.value = horizontalSlider.maxValue;
        Host.Run(0.6f);
        verticalSlider.value = verticalSlider.maxValue;
        Host.Run(1f);
        endButton.onClick.Invoke();
        Host.Run(2.5f);

        LevelCompleteMenuLocalize levelComplete = UnityEngine.Object.FindObjectOfType<LevelCompleteMenuLocalize>();
        // Index 7 is level 8's reward, 240, because the reward array starts at level 1.
        Console.WriteLine("Coins awarded: " + UserPrefs.LEVELCOMPLETE_TotalCoins + " (reward " + Constants.LEVELCOMPLETEREWARDS[7] + " + time bonus " + UserPrefs.timeBonus + ")");
        levelComplete.nextBtn.GetComponent<Button>().onClick.Invoke();
        Host.Run(0.5f);

        Console.WriteLine("Coins in total: " + UserPrefs.totalCoins);
        Console.WriteLine("Levels unlocked: " + UserPrefs.unlockLevelsArrays[0] + ", next level: " + UserPrefs.currentLevel);
    }
}
