using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays Unity's part: each test starts from an empty scene and a first run's prefs and statics, builds in
/// code what a prefab would hold, calls the handlers a tap or drag calls and steps frames.
/// </summary>
public abstract class SceneTest {
    protected SceneTest() {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        UserPrefs.Load();
        TapdaqListener.ActionOnCPClick = null;
        ItemToBePlaced.count = ItemToBePlaced.cottonCount = ItemToBePlaced.LocalCount = 0;
        typeof(ItemToBePlaced).GetField("nextSweepTime", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0f);
        ScissorCutting.count = StitchingWound.countStitch = 0;
        CardicArrestButtons.counter = ItemToBePlacedcardicArrest.counter = 0;
    }

    /// <summary>A new object under parent; a root starts inactive, so its scripts wake once it is set up.</summary>
    protected static GameObject Obj(string name, GameObject parent = null, bool active = true) {
        GameObject go = new GameObject(name);
        if (parent is null) go.SetActive(false);
        else { go.transform.SetParent(parent.transform); go.SetActive(active); }
        return go;
    }

    protected static T Add<T>(string name, GameObject parent) where T : Component {
        return Obj(name, parent).AddComponent<T>();
    }

    protected static Sprite[] Art(int count) {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = "frame" + i }).ToArray();
    }

    /// <summary>Sets a field as the inspector would, private ones included.</summary>
    protected static void Set(object target, string field, object value) {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static PointerEventData Pointer(float x = 0, float y = 0) {
        return new PointerEventData { position = new Vector2(x, y) };
    }

    protected static bool Logged(string text) {
        return Host.Log.Any(line => line.Contains(text));
    }

    protected static DialogueSystem Dialogue(GameObject parent, int lines) {
        DialogueSystem dialogue = Add<DialogueSystem>("Dialogue", parent);
        dialogue.dialogueText = Add<Text>("Text", dialogue.gameObject);
        dialogue.dialogues = Enumerable.Range(0, lines).Select(i => "line" + i).ToArray();
        dialogue.startSurgeryButton = Obj("StartSurgery", dialogue.gameObject, false);
        dialogue.nextDialogueButton = Obj("Next", dialogue.gameObject);
        return dialogue;
    }

    /// <summary>The HUD: canvas, HUDManager, Timer with its text on the (hidden) timer HUD, MessageBox.</summary>
    protected static HUDManager Hud() {
        GameObject hud = Obj("HUD");
        hud.AddComponent<Canvas>();
        HUDManager manager = hud.AddComponent<HUDManager>();
        manager.Timer_Hud = Obj("TimerHud", hud, false);
        manager.timer = hud.AddComponent<Timer>();
        manager.timer.timerText = Add<Text>("TimerText", manager.Timer_Hud);
        MessageBox box = Add<MessageBox>("MessageBox", hud);
        box.messageBoxRect = Obj("Rect", box.gameObject, false);
        box.text = Add<Text>("Text", box.messageBoxRect);
        hud.SetActive(true);
        return manager;
    }

    /// <summary>A level running under a LevelManager, as LevelManager.Start loads it.</summary>
    protected static LevelManager Level(int number, string prefab) {
        UserPrefs.currentLevel = number;
        Host.RegisterPrefab("Levels/" + prefab, () => new GameObject(prefab));
        LevelManager manager = new GameObject("LevelManager").AddComponent<LevelManager>();
        Host.Frame();
        return manager;
    }

    protected static GameObject Find(string name) {
        return GameObject.Find(name);
    }
}
