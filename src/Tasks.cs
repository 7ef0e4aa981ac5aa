using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One step of a first-aid or cut-and-wound level, as set in the inspector.
/// </summary>
[Serializable]
public class Tasks {
    public Button taskbuton;
    public GameObject HighlightSprite;
    public bool taskEnd;
    public GameObject taskPlacement;
    public string Message;
    public Image animShow;
    public Sprite[] taskAnim;
    // The step's kind; CutAndWoundManager runs its steps in no fixed States order.
    public SceneManager1.States taskState;
}
