using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Runs the steps of a cut-and-wound level in the order of the tasks array; each step carries its own
/// state, and after the last one the end-test button shows.
/// </summary>
public class CutAndWoundManager : MonoBehaviour {
    [Serializable]
    public class CutAndWoundEvent : UnityEvent<float> { }

    public GameObject endTestButton;
    [SerializeField] Tasks[] tasks;
    int taskNumber;
    public SceneManager1.States currenttaskState;
    bool isAnimPlaying;

    public DialogueSystem dialogue;
    public static CutAndWoundManager _instance;
    public static CutAndWoundManager Instance {
        get {
            if ( _instance == null ) {
                _instance = FindObjectOfType<CutAndWoundManager>();

                if ( _instance == null ) {
                    GameObject container = new GameObject( "AllRef" );
                    _instance = container.AddComponent<CutAndWoundManager>();
                }
            }
            return _instance;
        }
    }

    void Start () {
        // Counts left by an unfinished play would end this level's sweeps or wounds early.
        ItemToBePlaced.count = ItemToBePlaced.LocalCount = 0;
        BeginTask();
    }

    void BeginTask () {
        currenttaskState = tasks[ taskNumber ].taskState;
        tasks[ taskNumber ].taskbuton.interactable = true;
        if ( tasks[ taskNumber ].HighlightSprite )
            tasks[ taskNumber ].HighlightSprite.SetActive( true );
    }

    /// <summary>
    /// Ends the current step and begins the next; past the last step it does nothing more.
    /// </summary>
    public void EndTask () {
        if ( taskNumber == tasks.Length )
            return;
        tasks[ taskNumber ].taskEnd = true;
        tasks[ taskNumber ].taskbuton.interactable = false;
        if ( tasks[ taskNumber ].HighlightSprite )
            tasks[ taskNumber ].HighlightSprite.SetActive( false );
        taskNumber++;
        if ( taskNumber == tasks.Length )
            endTestButton.SetActive( true );
        else
            BeginTask();
        dialogue.NextDialogue();
    }

    /// <summary>
    /// Plays the current step's frames on its animShow, one every 0.02 s, and then ends the step when
    /// endTask is true. A call while they play is ignored.
    /// </summary>
    public void AnimPlay ( bool endTask ) {
        if ( isAnimPlaying )
            return;
        StartCoroutine( AnimPlayDelay( endTask ) );
    }

    IEnumerator AnimPlayDelay ( bool endTask ) {
        isAnimPlaying = true;
        Tasks task = tasks[ taskNumber ];
        task.animShow.gameObject.SetActive( true );
        foreach ( Sprite spr in task.taskAnim ) {
            task.animShow.sprite = spr;
            yield return new WaitForSeconds( 0.02f );
        }
        isAnimPlaying = false;
        if ( endTask )
            EndTask();
    }
}
