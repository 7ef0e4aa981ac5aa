using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One step of a surgery level's cutting panel, as set in the inspector.
/// </summary>
[Serializable]
public class TasksCutting {
    public Button taskbuton;
    public GameObject TutorialImage;
    public bool taskEnd;
    public GameObject taskPlacement;
    public GameObject[] taskItem;
    public string Message;
}
