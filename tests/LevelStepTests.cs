/*
 * Exercises each surgery step component by wiring a small scene in code, then sending the calls
 * that buttons, sliders, drags and pointer events would send, and advancing time with Host.Frame
 * or Host.Run. The Drag and Touch helpers replay callbacks in event system order: begin, drag,
 * drop and end, or pointer down, drag and up. Step managers get their tasks arrays through Set.
 * Most assertions read the step state, which objects are active, sprite names taken from Art
 * frames and transform positions. Some tests seed static counters or repeat a play after
 * Host.Reset, to check that leftover state from an earlier play doesn't change the result.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using Z;
using States = SceneManager1.States;

public class LevelStepTests : SceneTest {
    [Fact]
    public void Intro_TypesItsText_TweensDoctorAndPatient_AndStartShowsTheTimer() {
        HUDManager hud = Hud();
        GameObject root = Obj("Intro");
        DescriptionScreen intro = root.AddComponent<DescriptionScreen>();
        intro.TextContainer = Add<Text>("Text", root);
        // In C# source this text holds a backslash followed by n, and the assertions expect it to
        // become a real line break once typing ends.
        intro.TextToAnimate = "Hi\\nyou";
        // At 0.05 seconds a character, this short text is still partial at 0.1 seconds and
        // complete by 1.1.
        intro.AnimDelay = 0.05f;
        intro.docImage = Add<RectTransform>("Doctor", root);
        intro.patientImage = Add<RectTransform>("Patient", root);
        intro.docFinalPostion = intro.patientFinalPostion = new Vector3(100, 0, 0);
        intro.docFinalScale = intro.patientFinalScale = new Vector3(2, 2, 1);
        // Both tweens take one second, so by the 1.1-second mark the doctor sits at its final
        // position and both images have their final scale.
        intro.docAnimtime = intro.patientAnimtime = 1f;
        intro.Game_Start_Btn = Add<Button>("Start", root);
        intro.Game_Start_Btn.gameObject.AddComponent<ButtonEvent>();
        root.SetActive(true);

        Host.Run(0.1f);
        Assert.NotEqual("Hi\nyou", intro.TextContainer.text);
        Host.Run(1f);
        Assert.Equal("Hi\nyou", intro.TextContainer.text);
        Assert.Equal(new Vector3(100, 0, 0), intro.docImage.localPosition);
        Assert.Equal(new Vector3(2, 2, 1), intro.docImage.localScale);
        Assert.Equal(new Vector3(2, 2, 1), intro.patientImage.localScale);

        // Clicking Start shows the HUD timer and hides both the intro and the button itself.
        intro.Game_Start_Btn.onClick.Invoke();
        Assert.True(hud.Timer_Hud.activeSelf);
        Assert.False(root.activeSelf);
        Assert.False(intro.Game_Start_Btn.gameObject.activeSelf);
    }

    [Fact]
    public void Dialogue_ShowsItsLinesInOrder_ThenTheStartButton_AndMovesThePanel() {
        GameObject panel = Obj("Panel");
        // The dialogue built here has three lines, which read back as line0, line1 and line2.
        DialogueSystem dialogue = Dialogue(panel, 3);
        panel.SetActive(true);
        Host.Frame();
        RectTransform rect = dialogue.GetComponent<RectTransform>();

        Assert.Equal("line0", dialogue.dialogueText.text);
        // MOvePanel slides the panel's anchored y to 100 within 0.7 seconds, and the next line
        // brings it back to 0 in the same time.
        dialogue.MOvePanel(100f);
        Host.Run(0.7f);
        Assert.Equal(100f, rect.anchoredPosition3D.y);
        dialogue.NextDialogue();
        Assert.Equal("line1", dialogue.dialogueText.text);
        Host.Run(0.7f);
        Assert.Equal(0f, rect.anchoredPosition3D.y);
        dialogue.NextDialogue();
        Assert.Equal("line2", dialogue.dialogueText.text);
        Assert.False(dialogue.startSurgeryButton.activeSelf);
        // Past the last line, the start button appears and the next button hides.
        dialogue.NextDialogue();
        Assert.True(dialogue.startSurgeryButton.activeSelf);
        Assert.False(dialogue.nextDialogueButton.activeSelf);

        // A panel named LevelStartPanel is checked on its own. Every text it shows is collected
        // until the start button appears, so a skipped or repeated line breaks the expected
        // sequence.
        GameObject startPanel = Obj("LevelStartPanel");
        DialogueSystem first = Dialogue(startPanel, 4);
        startPanel.SetActive(true);
        Host.Frame();
        List<string> seen = new List<string> { first.dialogueText.text };
        while (!first.startSurgeryButton.activeSelf) { first.NextDialogue(); seen.Add(first.dialogueText.text); }
        Assert.Equal(new[] { "line0", "line1", "line2", "line3" }, seen);
    }

    [Fact]
    public void MessageButton_ShowsItsMessageInTheSharedBox() {
        Hud();
        GameObject root = Obj("Panel");
        ButtonMessageLinking link = Add<ButtonMessageLinking>("Help", root);
        link.gameObject.AddComponent<Button>();
        link.Message_To_Show_OnClick = "Press on the wound";
        root.SetActive(true);
        Host.Frame();

        // The button's click shows the shared MessageBox.instance with this link's message, and
        // HideMessage closes it.
        link.GetComponent<Button>().onClick.Invoke();
        Assert.True(MessageBox.instance.messageBoxRect.activeSelf);
        Assert.Equal("Press on the wound", MessageBox.instance.text.text);
        MessageBox.instance.HideMessage();
        Assert.False(MessageBox.instance.messageBoxRect.activeSelf);
    }

    [Fact]
    public void Panels_RunInOrder_ThenTheEndPanel_AndLevelEndCompletesTheLevel() {
        // Level 4 is loaded so that LevelEnd has a running LevelManager to mark as finished.
        LevelManager level = Level(4, "Level3");
        GameObject root = Obj("Level");
        ApendixManager apendix = root.AddComponent<ApendixManager>();
        apendix.panels = new[] { Obj("Panel0", root, false), Obj("Panel1", root, false) };
        apendix.gameEndPanel = Obj("End", root, false);
        root.SetActive(true);

        // StartSurgery opens the first panel. Each CheckNextPanel closes the current panel and
        // opens the next, and after the last one it opens gameEndPanel.
        apendix.StartSurgery();
        Assert.True(apendix.panels[0].activeSelf);
        apendix.CheckNextPanel();
        Assert.False(apendix.panels[0].activeSelf);
        Assert.True(apendix.panels[1].activeSelf);
        apendix.CheckNextPanel();
        Assert.True(apendix.gameEndPanel.activeSelf);
        apendix.LevelEnd();
        Assert.True(level.isLevelFinished);
    }

    /// <summary>A drag of tool over slot, dropped there, as the event system sends it.</summary>
    static void Drag<T>(T tool, Component slot) where T : IBeginDragHandler, IDragHandler, IEndDragHandler {
        PointerEventData pointer = Pointer();
        tool.OnBeginDrag(pointer);
        // The pointer moves onto the slot before OnDrag. OnDrop reaches the slot before OnEndDrag,
        // the order Unity's event system uses, and handlers that check placement when the drag
        // ends depend on that order.
        Input.mousePosition = slot.transform.position;
        tool.OnDrag(pointer);
        slot.GetComponent<IDropHandler>().OnDrop(pointer);
        tool.OnEndDrag(pointer);
    }

    [Fact]
    public void FirstAid_ToolPickedAndDropped_StepsAdvance_CottonEndsAtFiveSweeps_ThenTheEndButton() {
        Hud();
        GameObject root = Obj("Level");
        SceneManager1 scene = root.AddComponent<SceneManager1>();
        scene.dialogue = Dialogue(root, 5);
        scene.endTestButton = Obj("EndTest", root, false);
        scene.equipmentsTray = Obj("Tray", root);
        // Tools start inactive and task buttons non-interactive, so the test can see the manager
        // unlock them one at a time. Only the first task carries a message.
        scene.medicEquipments = new GameObject[3];
        Tasks[] tasks = new Tasks[3];
        for (int i = 0; i < 3; i++) {
            scene.medicEquipments[i] = Obj("Tool" + i, root, false);
            scene.medicEquipments[i].AddComponent<CanvasGroup>();
            scene.medicEquipments[i].AddComponent<DraggHandler>();
            tasks[i] = new Tasks { taskbuton = Add<Button>("Task" + i, root), taskPlacement = Obj("Place" + i, root, false),
                HighlightSprite = Obj("Highlight" + i, root, false), animShow = Add<Image>("Anim" + i, root), taskAnim = Art(3),
                Message = i == 0 ? "Tie the tourniquet" : "" };
            tasks[i].taskbuton.gameObject.AddComponent<Image>();
            tasks[i].taskbuton.interactable = false;
            tasks[i].taskPlacement.AddComponent<ItemToBePlaced>();
        }
        // Five cotton pads, each with a hidden Mark child that is expected to show once the pad is
        // swept.
        ItemToBePlaced[] cotton = new ItemToBePlaced[5];
        for (int i = 0; i < 5; i++) {
            cotton[i] = Add<ItemToBePlaced>("Cotton" + i, root);
            cotton[i].gameObject.AddComponent<CanvasGroup>();
            Obj("Mark", cotton[i].gameObject, false);
        }
        // The tasks are assigned before activation, so the first frame already unlocks and
        // highlights task 0.
        Set(scene, "tasks", tasks);
        root.SetActive(true);
        Host.Frame();
        Assert.True(tasks[0].taskbuton.interactable);
        Assert.True(tasks[0].HighlightSprite.activeSelf);

        // Selecting the first tool shows its placement and puts its message in the shared box. The
        // tray slides to x 400 within 0.7 seconds.
        scene.SelectedItem(0);
        Assert.True(tasks[0].taskPlacement.activeSelf);
        Assert.Equal("Tie the tourniquet", MessageBox.instance.text.text);
        Host.Run(0.7f);
        Assert.Equal(400f, scene.equipmentsTray.transform.localPosition.x);
        DraggHandler tool = scene.medicEquipments[0].GetComponent<DraggHandler>();
        // A drag that ends over no slot sends the tool back to its start, here the origin, by the
        // next frame.
        Input.mousePosition = new Vector3(5, 5, 0);
        tool.OnBeginDrag(Pointer()); tool.OnDrag(Pointer()); tool.OnEndDrag(Pointer()); // dropped on no slot
        Host.Frame();
        Assert.Equal(Vector3.zero, tool.transform.position);
        // Dropping the tool on the placement reparents it under that placement.
        Drag(tool, tasks[0].taskPlacement.transform);
        Assert.Same(tasks[0].taskPlacement.transform, scene.medicEquipments[0].transform.parent);
        // AnimPlay runs the three-frame task animation, which is on frame2 after 0.2 seconds. It
        // then moves the state to Cotton, unlocks task 1 and hides the message box.
        scene.AnimPlay();
        Host.Run(0.2f);
        Assert.Equal("frame2", tasks[0].animShow.sprite.name);
        Assert.Equal(States.Cotton, scene.taskState);
        Assert.True(tasks[1].taskbuton.interactable);
        Assert.False(MessageBox.instance.messageBoxRect.activeSelf);

        // Task 1's empty message leaves the box hidden.
        scene.SelectedItem(1);
        Assert.False(MessageBox.instance.messageBoxRect.activeSelf);
        // Each swept pad shows its Mark and stops blocking raycasts, yet four of the five leave
        // the state at Cotton; the fifth moves it to Needle.
        for (int i = 0; i < 4; i++) cotton[i].OnPointerEnter(Pointer());
        Host.Frame();
        Assert.Equal(States.Cotton, scene.taskState);
        Assert.True(cotton[0].transform.GetChild(0).gameObject.activeSelf);
        Assert.False(cotton[0].GetComponent<CanvasGroup>().blocksRaycasts);
        cotton[4].OnPointerEnter(Pointer());
        Host.Frame();
        Assert.Equal(States.Needle, scene.taskState);

        // The last task ends with a pointer enter on its placement, and the end test button
        // appears within 0.2 seconds.
        scene.SelectedItem(2);
        tasks[2].taskPlacement.GetComponent<ItemToBePlaced>().OnPointerEnter(Pointer());
        Host.Run(0.2f);
        Assert.True(scene.endTestButton.activeSelf);
    }

    [Fact]
    public void Laser_ClickPlaysItsFramesAtThePointer() {
        // A named clip lets the laser sound show up in the log.
        SoundManager.Instance.laserSound = new AudioClip { name = "laser" };
        GameObject root = Obj("Level");
        DraggHandler laser = Add<DraggHandler>("Laser", root);
        laser.gameObject.AddComponent<Image>();
        laser.isLaser = true;
        laser.laserAnim = Art(3);
        laser.DragOffset = new Vector3(0, 10, 0);
        root.SetActive(true);
        Input.mousePosition = new Vector3(50, 50, 0);

        // The click places the laser at the pointer plus DragOffset: (50,50) plus (0,10) gives
        // (50,60). It plays its frames, reaching frame2 by 0.1 seconds, and clears CanClickNext.
        laser.OnLaserPointerClick();
        Assert.Equal(new Vector3(50, 60, 0), laser.transform.position);
        Host.Run(0.1f);
        Assert.Equal("frame2", laser.GetComponent<Image>().sprite.name);
        Assert.True(Logged("plays laser"));
        Assert.False(DraggHandler.CanClickNext);
    }

    [Fact]
    public void CutAndWound_SanitizerIceStitchAndBandage_RunInTheirOwnOrder() {
        GameObject root = Obj("Level");
        CutAndWoundManager manager = root.AddComponent<CutAndWoundManager>();
        manager.dialogue = Dialogue(root, 6);
        manager.endTestButton = Obj("EndTest", root, false);
        // The tasks carry their states in the order the manager is expected to walk: sanitizer,
        // ice, stitch, bandage.
        States[] order = { States.Sanitizer, States.Ice, States.Stitch, States.bandage };
        Set(manager, "tasks", order.Select((state, i) => new Tasks { taskState = state, taskbuton = Add<Button>("Task" + i, root),
            animShow = Add<Image>("Anim" + i, root), taskAnim = Art(2) }).ToArray());
        GameObject wound = Obj("Wound", root), nextWound = Obj("NextWound", root, false);
        ItemToBePlaced[] sanitizer = new ItemToBePlaced[2];
        for (int i = 0; i < 2; i++) {
            sanitizer[i] = Add<ItemToBePlaced>("Sanitizer" + i, root);
            sanitizer[i].WoundAndCutStage = true;
            sanitizer[i].itemType = States.Sanitizer;
            // Two sanitizer items are needed, and two is also the threshold that swaps the current
            // wound set for the next one.
            sanitizer[i].NoOfitems = sanitizer[i].Threshold_To_Enable_Next = 2;
            sanitizer[i].CurrentWoundItems = new[] { wound };
            sanitizer[i].NextWoundItems = new[] { nextWound };
            sanitizer[i].gameObject.AddComponent<CanvasGroup>();
            sanitizer[i].gameObject.AddComponent<Image>();
            sanitizer[i].gameObject.AddComponent<SpriteFade>();
            Obj("Gel", sanitizer[i].gameObject);
        }
        TriggerAfterHits ice = Add<TriggerAfterHits>("Ice", root);
        ice.noOfHits = 2;
        ice.OnHitsCompeleted.AddListener(value => manager.EndTask());
        StitchingWound stitch = Add<StitchingWound>("Stitch", root);
        stitch.ReqNoOfStitches = 2;
        stitch.appendixImage = Add<Image>("Skin", root);
        ItemToBePlaced bandage = Add<ItemToBePlaced>("Bandage", root);
        bandage.WoundAndCutStage = true;
        ItemToBePlaced.count = ItemToBePlaced.LocalCount = 1; // left by a play that timed out mid-sweep
        root.SetActive(true);
        Host.Frame();

        // Even with the leftover counts of 1, the stage starts at Sanitizer, and the first touch
        // below must not complete it.
        Assert.Equal(States.Sanitizer, manager.currenttaskState);
        sanitizer[0].OnPointerEnter(Pointer());
        Assert.Equal(States.Sanitizer, manager.currenttaskState);
        Assert.True(wound.activeSelf);
        Host.Run(0.1f);
        // Touching the second item while the first is still fading leaves it blocking raycasts.
        // Once the first item's alpha reaches 0, a further touch ends the stage, hides the current
        // wound and shows the next.
        sanitizer[1].OnPointerEnter(Pointer());
        Assert.True(sanitizer[1].GetComponent<CanvasGroup>().blocksRaycasts);
        Host.Run(0.5f);
        Assert.Equal(0f, sanitizer[0].GetComponent<Image>().color.a);
        sanitizer[1].OnPointerEnter(Pointer());
        Assert.Equal(States.Ice, manager.currenttaskState);
        Assert.False(wound.activeSelf);
        Assert.True(nextWound.activeSelf);

        // Ice ends after exactly noOfHits hits, and a third hit doesn't move the state past
        // Stitch.
        ice.Hit();
        Assert.Equal(States.Ice, manager.currenttaskState);
        ice.Hit();
        Assert.Equal(States.Stitch, manager.currenttaskState);
        ice.Hit();
        Assert.Equal(States.Stitch, manager.currenttaskState);

        Sprite[] skin = Art(2);
        // Two cuts meet ReqNoOfStitches. The skin image keeps the last sprite passed and the state
        // moves to bandage.
        stitch.Cut(skin[0]);
        stitch.Cut(skin[1]);
        Assert.Same(skin[1], stitch.appendixImage.sprite);
        Assert.Equal(States.bandage, manager.currenttaskState);
        // Two bandage touches and 0.1 seconds bring up the end test button.
        bandage.OnPointerEnter(Pointer());
        bandage.OnPointerEnter(Pointer());
        Host.Run(0.1f);
        Assert.True(manager.endTestButton.activeSelf);
    }

    [Fact]
    public void Surgery_ScalpelOpeningScissorsAndStitching_EndAtTheEndButton() {
        Hud();
        GameObject root = Obj("Level");
        CuttingPanelManager panel = root.AddComponent<CuttingPanelManager>();
        ScalpelSlider scalpel = root.AddComponent<ScalpelSlider>();
        panel.dialogue = Dialogue(root, 6);
        panel.endTestButton = Obj("EndTest", root, false);
        panel.equipmentsTray = Obj("Tray", root);
        panel.appendixCuttingPanel = Obj("Appendix", root, false);
        // Four tools and four tasks are built, each task holding two hidden items that the steps
        // switch on.
        panel.medicEquipments = Enumerable.Range(0, 4).Select(i => Obj("Tool" + i, root, false)).ToArray();
        TasksCutting[] tasks = Enumerable.Range(0, 4).Select(i => new TasksCutting { taskbuton = Add<Button>("Task" + i, root),
            taskPlacement = Obj("Place" + i, root, false), taskItem = new[] { Obj("A" + i, root, false), Obj("B" + i, root, false) }, Message = "" }).ToArray();
        foreach (TasksCutting task in tasks) task.taskbuton.gameObject.AddComponent<Image>();
        Set(panel, "tasks", tasks);
        scalpel.dotedLines = Obj("Dots", root);
        scalpel.SclaperSlider = Add<Slider>("ScalpelSlider", root);
        // The sliders' value events are wired to ChangeVal and CutOpening here, so setting value
        // drives the steps.
        scalpel.SclaperSlider.onValueChanged.AddListener(value => scalpel.ChangeVal());
        scalpel.cutOpeningSlider = Add<Slider>("OpeningSlider", root);
        scalpel.cutOpeningSlider.maxValue = 5;
        scalpel.cutOpeningSlider.onValueChanged.AddListener(value => scalpel.CutOpening());
        scalpel.cutOpeningImage = Add<Image>("Opening", root);
        scalpel.cutClosingImage = Add<Image>("Closing", root);
        scalpel.cutClosingImage.gameObject.SetActive(false);
        scalpel.animShow = Add<Image>("Anim", root);
        scalpel.cutOpeningSprites = Art(5);
        scalpel.appendixOutSprites = scalpel.appendixCloseSprites = Art(3);
        // The cut target sits under task 0's placement and reacts to trigger entries.
        CollisionDetaction cutTarget = Add<CollisionDetaction>("CutTarget", tasks[0].taskPlacement);
        ScissorCutting cutter = Add<ScissorCutting>("Cutter", root);
        cutter.appendixImage = Add<Image>("AppendixImage", root);
        ItemToBePlacedStitching stitchSlot = Add<ItemToBePlacedStitching>("StitchSlot", tasks[3].taskPlacement);
        StitchingWound stitch = stitchSlot.gameObject.AddComponent<StitchingWound>();
        stitchSlot.gameObject.AddComponent<Image>();
        stitch.ReqNoOfStitches = 1;
        stitch.appendixImage = cutter.appendixImage;
        stitch.StitchImage = Art(1)[0];
        stitch.stitchImage = Art(2);
        DragHandlerStitching needle = Add<DragHandlerStitching>("Needle", root);
        root.SetActive(true);
        Host.Frame();

        panel.SelectedItem(0);
        // The two colliders differ only in their names. The one named Retractor leaves the target
        // in place, while the one named Scalpel removes it and shows the task's first item.
        cutTarget.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Retractor", root));
        Assert.True(cutTarget.gameObject.activeSelf);
        cutTarget.gameObject.SendMessage("OnTriggerEnter", Add<Collider>("Scalpel", root));
        Assert.False(cutTarget.gameObject.activeSelf);
        Assert.True(tasks[0].taskItem[0].activeSelf);
        // The scalpel slider can't move back: after 0.6, setting 0.3 reads back as 0.6. At 1 the
        // step ends, the slider hides and the state becomes CuttOpening.
        scalpel.SclaperSlider.value = 0.6f;
        scalpel.SclaperSlider.value = 0.3f;
        Assert.Equal(0.6f, scalpel.SclaperSlider.value);
        scalpel.SclaperSlider.value = 1f;
        Host.Frame();
        Assert.Equal(CuttingPanelManager.States.CuttOpening, panel.taskState);
        Assert.False(scalpel.SclaperSlider.gameObject.activeSelf);

        // Halfway on the opening slider (2.5 of 5) shows frame2 of the five opening frames.
        // Reaching 5 moves on to Scissors and opens the appendix panel, and pulling back to 4
        // doesn't change the state back.
        scalpel.cutOpeningSlider.value = 2.5f;
        Assert.Equal("frame2", scalpel.cutOpeningImage.sprite.name);
        scalpel.cutOpeningSlider.value = 5f;
        Host.Run(0.1f);
        Assert.Equal(CuttingPanelManager.States.Scissors, panel.taskState);
        Assert.True(panel.appendixCuttingPanel.activeSelf);
        scalpel.cutOpeningSlider.value = 4f;
        Host.Run(0.1f);
        Assert.Equal(CuttingPanelManager.States.Scissors, panel.taskState);

        // Three scissor cuts end that step; within 0.2 seconds the state is Stitching and the
        // closing cut image is shown.
        for (int i = 0; i < 3; i++) cutter.Cut(null);
        Host.Run(0.2f);
        Assert.Equal(CuttingPanelManager.States.Stitching, panel.taskState);
        Assert.True(scalpel.cutClosingImage.gameObject.activeSelf);

        // The needle dropped on the stitch slot is parented to it. With one required stitch, the
        // slot shows frame1 of the two stitch frames and the end test button appears.
        panel.SelectedItem(3);
        Host.Frame();
        Drag(needle, stitchSlot);
        Host.Run(0.1f);
        Assert.Same(stitchSlot.transform, needle.transform.parent);
        Assert.Equal("frame1", stitchSlot.GetComponent<Image>().sprite.name);
        Assert.True(panel.endTestButton.activeSelf);
    }

    [Fact]
    public void ScissorCuts_EndTheStepAtTheThirdCut_AfterAnUnfinishedOrAFinishedPlay() {
        // Each play starts from Host.Reset. The unfinished first play and the finished plays after
        // it must all still need exactly three cuts to end the step.
        for (int play = 0; play < 3; play++) {
            Host.Reset();
            GameObject root = Obj("Level");
            CuttingPanelManager panel = root.AddComponent<CuttingPanelManager>();
            panel.medicEquipments = new[] { Obj("Scissors", root) };
            TasksCutting step = new TasksCutting { taskbuton = Add<Button>("Task", root) };
            Set(panel, "tasks", new[] { step });
            ScissorCutting cutter = Add<ScissorCutting>("Cutter", root);
            cutter.appendixImage = Add<Image>("Appendix", root);
            root.SetActive(true);
            Host.Frame();

            for (int i = 0; i < 2; i++) cutter.Cut(null);
            Assert.False(step.taskEnd);
            if (play > 0) cutter.Cut(null); // the first play times out after two cuts
            Assert.Equal(play > 0, step.taskEnd);
        }
    }

    [Fact]
    public void CardiacArrest_PadsShockSwitchesAndSliders_LeadToTheEndPanel() {
        GameObject root = Obj("Level");
        ApendixManager apendix = root.AddComponent<ApendixManager>();
        DialogueSystem dialogue = Dialogue(root, 5);
        // The pads panel comes first and the inactive machine panel second, so finishing the pads
        // is expected to open the machine.
        GameObject pads = Obj("Pads", root), machine = Obj("Machine", root, false);
        apendix.panels = new[] { pads, machine };
        apendix.gameEndPanel = Obj("End", root, false);
        GameObject shock = Obj("Shock", pads, false);
        Image shockImage = Add<Image>("ShockImage", pads);
        shockImage.gameObject.SetActive(false);
        DragHandlerCardicArrest[] handles = new DragHandlerCardicArrest[2];
        ItemToBePlacedcardicArrest[] slots = new ItemToBePlacedcardicArrest[2];
        for (int i = 0; i < 2; i++) {
            handles[i] = Add<DragHandlerCardicArrest>("Pad" + i, Obj("Tray" + i, pads));
            slots[i] = Add<ItemToBePlacedcardicArrest>("Pad" + i, pads);
            // Each slot has its own position, x 300 with y 0 or 100, and the Drag helper moves the
            // pointer there.
            slots[i].transform.localPosition = new Vector3(300, 100 * i, 0);
            slots[i].shockButton = shock;
            slots[i].shockImage = shockImage;
            slots[i].shockSprites = Art(3);
            slots[i].dialogue = dialogue;
        }
        Slider horizontal = Add<Slider>("Horizontal", machine), vertical = Add<Slider>("Vertical", machine);
        horizontal.interactable = vertical.interactable = false;
        CardicArrestButtons[] switches = new CardicArrestButtons[3];
        for (int i = 0; i < 3; i++) {
            switches[i] = Add<CardicArrestButtons>("Switch" + i, machine);
            switches[i].gameObject.AddComponent<Button>();
            switches[i].gameObject.AddComponent<Image>();
            switches[i].tick = Obj("Tick", switches[i].gameObject, false);
            switches[i].imageToreplace = Add<Image>("Screen" + i, machine);
            switches[i].horizontalSlider = horizontal;
            switches[i].verticalSlider = vertical;
            switches[i].horizontalSliderAnim = Obj("HorizontalHint", machine);
            switches[i].verticalSliderAnim = Obj("VerticalHint", machine, false);
            switches[i].dialogue = dialogue;
        }
        horizontal.onValueChanged.AddListener(value => switches[0].SliderValChange());
        vertical.onValueChanged.AddListener(value => switches[0].SliderValChange1());
        root.SetActive(true);
        Host.Frame();

        // Pad 0 dropped on slot 1 is refused and snaps back under Tray0 at local zero.
        Drag(handles[0], slots[1]);
        Assert.Equal("Tray0", handles[0].transform.parent.name);
        Assert.Equal(Vector3.zero, handles[0].transform.localPosition);
        // With each pad on its own slot, the shock button appears.
        Drag(handles[0], slots[0]);
        Drag(handles[1], slots[1]);
        Assert.Same(slots[1].transform, handles[1].transform.parent);
        Assert.True(shock.activeSelf);

        // HeartEffects shows the shock image by 1 second and hides it by 3.7 seconds, by which
        // point the machine panel is open.
        slots[0].HeartEffects();
        Host.Run(1f);
        Assert.True(shockImage.gameObject.activeSelf);
        Host.Run(2.7f);
        Assert.False(shockImage.gameObject.activeSelf);
        Assert.True(machine.activeSelf);

        // The horizontal slider stays locked until all three switches are on.
        switches[0].SwitchOn(null);
        switches[1].SwitchOn(null);
        Assert.False(horizontal.interactable);
        switches[2].SwitchOn(null);
        Assert.True(horizontal.interactable);
        // Maxing the horizontal slider unlocks the vertical one, and maxing that opens the end
        // panel. Both slider events are routed to switches[0] only.
        horizontal.value = horizontal.maxValue;
        Assert.True(vertical.interactable);
        vertical.value = vertical.maxValue;
        Assert.True(apendix.gameEndPanel.activeSelf);
    }

    /// <summary>
    /// Sends pointer down to every handler on the item, runs the given drag steps, then sends
    /// pointer up, as a press, drag and release would.
    /// </summary>
    static void Touch(GameObject item, System.Action<GameObject> drag) {
        foreach (IPointerDownHandler handler in item.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(Pointer());
        drag(item);
        foreach (IPointerUpHandler handler in item.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(Pointer());
    }

    [Fact]
    public void ActionItem_ShowsItsActionSpriteOnlyOverTheWound_AndGlidesBackToItsOriginOrCustomStartEachTime() {
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject go = Obj("Cotton", canvas);
        go.AddComponent<Image>();
        ActionItem item = go.AddComponent<ActionItem>();
        // Only a collider whose object has the Wound tag is expected to trigger the action sprite.
        item._OtherItemTag = "Wound";
        item._ActionStateImage = Art(1)[0];
        ItemAnimationHelper helper = go.AddComponent<ItemAnimationHelper>();
        GameObject wound = Obj("Wound", canvas);
        wound.tag = "Wound";
        canvas.SetActive(true);
        Host.Frame();
        IEventSystemItemDrag drag = go.GetComponent<IEventSystemItemDrag>();
        List<Item_Drag_State> states = new List<Item_Drag_State>();
        item.DragStateChanged += states.Add;
        // The helper finds the ActionItem on its own object without being given it.
        Assert.Same(item, helper._item);

        // The object is disabled and enabled again first, so the drag below also checks behaviour
        // after re-enabling.
        go.SetActive(false);
        go.SetActive(true);
        Touch(go, g => {
            // Each drag puts the item straight at the pointer. The override sprite shows only
            // between entering and leaving the wound trigger.
            drag.OnDrag(Pointer(100, 50));
            Assert.Equal(new Vector3(100, 50, 0), g.transform.position);
            item.OnTriggerEnter2D(wound.AddComponent<Collider2D>());
            drag.OnDrag(Pointer(120, 50));
            Assert.Same(item._ActionStateImage, g.GetComponent<Image>().overrideSprite);
            item.OnTriggerExit2D(wound.GetComponent<Collider2D>());
            Assert.Null(g.GetComponent<Image>().overrideSprite);
        });
        // The events recorded over this press are OnOrigin, then Draging for each of the two
        // drags, then MovingBack on release.
        Assert.Equal(new[] { Item_Drag_State.OnOrigin, Item_Drag_State.Draging, Item_Drag_State.Draging, Item_Drag_State.MovingBack }, states);
        // The return is a glide: the item is partway back at 0.2 seconds and at the origin, with
        // state OnOrigin, by 1.2.
        Host.Run(0.2f);
        Assert.InRange(go.transform.position.x, 1f, 119f);
        Host.Run(1f);
        Assert.Equal(Vector3.zero, go.transform.position);
        Assert.Equal(Item_Drag_State.OnOrigin, states.Last());

        // With a custom start set, the next release glides to its position, (10,0,0), instead of
        // the origin.
        drag._CustomStartPosition = Add<RectTransform>("Home", canvas);
        drag._CustomStartPosition.localPosition = new Vector3(10, 0, 0);
        Touch(go, g => drag.OnDrag(Pointer(100, 50)));
        Host.Run(0.1f);
        Assert.InRange(go.transform.position.x, 11f, 99f);
        Host.Run(1.2f);
        Assert.Equal(new Vector3(10, 0, 0), go.transform.position);
        Assert.Equal(Item_Drag_State.OnOrigin, states.Last());
    }

    [Fact]
    public void Drag_OnALockedAxis_KeepsTheOtherCoordinateWithTheTouchOffset_AndAnOnTriggerItemGoesBackWithItsAnimatorOn() {
        GameObject canvas = Obj("Canvas");
        canvas.AddComponent<Canvas>();
        GameObject go = Obj("Tool", canvas);
        go.transform.localPosition = new Vector3(0, 30, 0);
        Animator animator = go.AddComponent<Animator>();
        go.AddComponent<ActionItemOnTrigger>();
        canvas.SetActive(true);
        Host.Frame();
        // The horizontal lock keeps the start y plus the offset's y, while x follows the pointer
        // plus the offset's x. From (0,30), with offset (25,30) and the pointer at (100,80), that
        // gives (125,60).
        go.GetComponent<IEventSystemItemDrag>()._DragDirection = DragDirection.horizontal;
        go.GetComponent<ActionItemOnTrigger>().SetTouchOffset(new Vector3(25, 30, 0));

        Touch(go, g => {
            g.GetComponent<IEventSystemItemDrag>().OnDrag(Pointer(100, 80));
            Assert.Equal(new Vector3(125, 60, 0), g.transform.position);
            Assert.False(animator.enabled);
        });
        // The Animator is off while dragging and back on after release, and the item then returns
        // to (0,30,0) within 1.2 seconds.
        Assert.True(animator.enabled);
        Host.Run(1.2f);
        Assert.Equal(new Vector3(0, 30, 0), go.transform.position);
    }

    [Fact]
    public void UiAnimations_PulseFillCycleTweenAndFireOnce() {
        GameObject root = Obj("Menu");
        // A 100 by 50 image with zero fill carries ButtonsAnimation, whose width the assertions
        // expect to pulse up toward 110 and back to 100.
        GameObject pulse = Obj("ImageAnim", root);
        pulse.GetComponent<RectTransform>().sizeDelta = new Vector2(100, 50);
        pulse.AddComponent<Image>().fillAmount = 0f;
        pulse.AddComponent<ButtonsAnimation>();
        GifBehavior gif = Add<GifBehavior>("Gif", root);
        gif.image = gif.gameObject.AddComponent<Image>();
        gif.sprites = Art(3);
        // At 0.1 seconds a frame, 0.26 seconds puts the gif on frame2.
        gif.Animation_Rate = 0.1f;
        Image bar = Add<Image>("Bar", root);
        bar.fillAmount = 0f;
        bar.gameObject.AddComponent<LoopFillingBar>().Animation_Rate = 1f;
        ScissorAnim scissors = Add<ScissorAnim>("Scissors", root);
        scissors.gameObject.AddComponent<Image>();
        scissors.DownSprite = Art(2);
        LeanTweenPosRot tween = Add<LeanTweenPosRot>("Tween", root);
        tween.isToMove = tween.isToRotate = tween.isToScale = true;
        tween.finalPosition = new Vector3(10, 20, 0);
        tween.finalRotation = new Vector3(0, 0, 90);
        tween.finalScale = new Vector3(2, 2, 2);
        tween.animTime = 1f;
        ScrewTight screw = Add<ScrewTight>("Screw", root);
        screw.back = Add<Image>("Back", root);
        screw.backBone = Art(3);
        SliderHandler handler = Add<SliderHandler>("Handler", root);
        handler.slider = Add<Slider>("Slider", root);
        int fired = 0;
        handler.eventtoCall.AddListener(() => fired++);
        handler.slider.onValueChanged.AddListener(value => handler.SliderEvent());
        root.SetActive(true);

        // At 0.26 seconds the pulse is partway up, at 0.6 it is near 110, and at 1.1 it is back
        // near 100 with the fill still low.
        Host.Run(0.26f);
        Assert.InRange(pulse.GetComponent<RectTransform>().sizeDelta.x, 100.1f, 109.9f);
        Assert.Equal("frame2", gif.image.sprite.name);
        // StraightBone steps the screw's back image to frame2 within 0.34 seconds.
        screw.StraightBone();
        Host.Run(0.34f);
        Assert.InRange(pulse.GetComponent<RectTransform>().sizeDelta.x, 109.5f, 110f);
        Assert.Equal("frame2", screw.back.sprite.name);
        Host.Run(0.5f);
        Assert.InRange(pulse.GetComponent<RectTransform>().sizeDelta.x, 100f, 100.5f);
        Assert.InRange(pulse.GetComponent<Image>().fillAmount, 0f, 0.15f);
        // The scissors still show frame0 at 1.1 seconds and frame1 by 1.7. The tween has reached
        // all three final values after its one-second animTime.
        Assert.Equal("frame0", scissors.GetComponent<Image>().sprite.name);
        Assert.Equal(new Vector3(10, 20, 0), tween.transform.localPosition);
        Assert.Equal(new Vector3(0, 0, 90), tween.transform.localEulerAngles);
        Assert.Equal(new Vector3(2, 2, 2), tween.transform.localScale);
        Host.Run(0.6f);
        Assert.Equal("frame1", scissors.GetComponent<Image>().sprite.name);
        // The bar, filling at rate 1, sits between half and nine tenths at 1.7 seconds.
        Assert.InRange(bar.fillAmount, 0.5f, 0.9f);

        // Halfway doesn't fire the slider event; the full value fires it once and hides the
        // handler.
        handler.slider.value = 0.5f;
        Assert.Equal(0, fired);
        handler.slider.value = 1f;
        Assert.Equal(1, fired);
        Assert.False(handler.gameObject.activeSelf);
        // Disabling the scissors object leads to its destruction by the next frame.
        scissors.gameObject.SetActive(false);
        Host.Frame();
        Assert.True(scissors == null);
    }
}
