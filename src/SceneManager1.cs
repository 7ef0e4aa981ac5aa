/*
 * Runs a fixed chain of treatment steps with the same flag-and-poll scheme as the surgery manager,
 * with one task button live at a time. SelectedItem opens the tray choice and placement, and
 * AnimPlay plays the step's sprite frames before EndTask flags the step. Update advances on a
 * later frame. After the last step it shows the end-test button, the dialogue and the optional
 * bandage once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneManager1 : MonoBehaviour {
    public GameObject hudPanel;
    public GameObject cuttingPanel;
    public GameObject endTestButton;
    public GameObject bandageImage;
    public GameObject[] medicEquipments;
    public GameObject equipmentsTray;

    [SerializeField] Tasks[] tasks;
    int taskNumber;
    public enum States { Tournque, Cotton, Needle, bandage, Sanitizer, Stitch, Forceps, Laser, Ice, Ointment, DecideWoundRinse }
    public States taskState;

    public DialogueSystem dialogue;
    public static SceneManager1 _instance;
    public static SceneManager1 Instance {
        get {
            if ( _instance == null ) {
                _instance = FindObjectOfType<SceneManager1>();

                if ( _instance == null ) {
                    GameObject container = new GameObject( "AllRef" );
                    _instance = container.AddComponent<SceneManager1>();
                }
            }
            return _instance;
        }
    }

    void Start () {
        tasks[ taskNumber ].taskbuton.interactable = true;
        if ( tasks[ taskNumber ].HighlightSprite )
            tasks[ taskNumber ].HighlightSprite.SetActive( true );

        taskState = States.Tournque;

    }
    bool end;
    void Update () {
        // end comes from any earlier EndTask and is cleared here, so the finish shows once; the
        // equipment hidden is the last slot, Length - 1.
        if ( taskNumber == tasks.Length ) {
            if ( end ) {
                medicEquipments[ taskNumber - 1 ].SetActive( false );
                endTestButton.SetActive( true );
                dialogue.NextDialogue();
                if ( bandageImage )
                    bandageImage.SetActive( true );
                end = false;
            }
        }

        else if ( tasks[ taskNumber ].taskEnd && taskNumber != tasks.Length ) {
            tasks[ taskNumber ].taskbuton.interactable = false;
            if ( tasks[ taskNumber ].HighlightSprite )
                tasks[ taskNumber ].HighlightSprite.SetActive( false );

            MessageBox.instance.HideMessage();
            tasks[ taskNumber ].taskbuton.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;

            taskNumber++;
            // Returning leaves taskState on the final step's value; the finishing branch above
            // runs on the next frame.
            if ( taskNumber == tasks.Length )
                return;
            taskState++;
            // The tray is switched back on for each new step.
            equipmentsTray.SetActive( true );
            if ( tasks[ taskNumber ].taskbuton )
                tasks[ taskNumber ].taskbuton.interactable = true;
            tasks[ taskNumber ].taskbuton.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
            if ( tasks[ taskNumber ].HighlightSprite )
                tasks[ taskNumber ].HighlightSprite.SetActive( true );
            dialogue.NextDialogue();
        }
    }
    public void AnimPlay () {
        // At step index 3 no animation plays: the placement image is hidden and taskNumber jumps
        // to tasks.Length, so later steps are skipped. If an earlier EndTask left end set, the
        // next Update runs the finishing branch. With six tasks, index 3 goes straight to 6.
        if ( taskNumber == 3 ) {
            tasks[ taskNumber ].taskPlacement.GetComponent<UnityEngine.UI.Image>().enabled = false;
            taskNumber = tasks.Length;
        }
        else {

            tasks[ taskNumber ].animShow.gameObject.SetActive( true );
            medicEquipments[ taskNumber ].SetActive( false );
            tasks[ taskNumber ].taskPlacement.SetActive( false );
            // The coroutine reads tasks[taskNumber] on every frame, so it relies on the step not
            // advancing before its own EndTask.
            StartCoroutine( AnimPlayDelay() );
        }

    }

    /// <summary>
    /// Sets flags only; Update does the switch on its next run.
    /// </summary>
    public void EndTask () {
        medicEquipments[ taskNumber ].SetActive( false );
        tasks[ taskNumber ].taskEnd = true;
        end = true;

    }
    IEnumerator AnimPlayDelay () {
        foreach ( Sprite spr in tasks[ taskNumber ].taskAnim ) {

            tasks[ taskNumber ].animShow.sprite = spr;
            // At 0.02 seconds per sprite, ten sprites play in about 0.2 seconds.
            yield return new WaitForSeconds( 0.02f );
        }
        EndTask();
    }
    public void SelectedItem ( int objNumber ) {
        medicEquipments[ objNumber ].SetActive( true );
        LeanTween.moveX( equipmentsTray.GetComponent<RectTransform>(), 400, 0.6f ).setEase( LeanTweenType.easeOutSine ).setDelay( 0.0f );
        tasks[ taskNumber ].taskPlacement.SetActive( true );
        if ( tasks[ taskNumber ].Message != string.Empty )
            MessageBox.instance.ShowMessage( tasks[ taskNumber ].Message );
    }
    public void SidePanelMove () {

        LeanTween.moveX( equipmentsTray.GetComponent<RectTransform>(), 0, 0.6f ).setEase( LeanTweenType.easeOutSine ).setDelay( 0.0f );
    }

    public void EndTest () {
        ApendixManager.Instance.CheckNextPanel();

    }




}
