/*
 * Drives a four-state surgery sequence over the tasks array, with one task button live at a time.
 * Tools and sliders report a finished step through EndTask, which only sets flags. Update sees the
 * flag on a later frame, locks the old button, advances taskNumber and taskState together, and
 * unlocks the next button and tutorial. After the last task it shows the end-test button once, and
 * EndTest hands over to ApendixManager's panel sequence.
 */
using UnityEngine;

public class CuttingPanelManager : MonoBehaviour {
    [SerializeField] TasksCutting[] tasks;
    public GameObject[] medicEquipments;
    public GameObject equipmentsTray;
    public GameObject appendixCuttingPanel;
    public GameObject endTestButton;

    int taskNumber;
    public enum States { Cutting, CuttOpening, Scissors, Stitching }
    public States taskState;

    public DialogueSystem dialogue;
    public static CuttingPanelManager _instance;
    public static CuttingPanelManager Instance {
        get {
            // Falls back to a new AllRef object carrying a fresh component with no tasks set when
            // none is in the scene.
            if ( _instance == null ) {
                _instance = FindObjectOfType<CuttingPanelManager>();

                if ( _instance == null ) {
                    GameObject container = new GameObject( "AllRef" );
                    _instance = container.AddComponent<CuttingPanelManager>();
                }
            }
            return _instance;
        }
    }

    void Start () {
        // A count left by an unfinished play would end this level's scissor, drill or screw step early.
        ScissorCutting.count = 0;
        tasks[ taskNumber ].taskbuton.interactable = true;
        if ( tasks[ taskNumber ].TutorialImage )
            tasks[ taskNumber ].TutorialImage.SetActive( true );

        taskState = States.Cutting;

    }
    /// <summary>
    /// end is set by every EndTask but cleared only by the finishing branch, so it stays true
    /// through the middle steps.
    /// </summary>
    bool end;
    void Update () {
        // With four tasks, the fourth EndTask leads Update to raise taskNumber to 4 and return; on
        // the following frame this branch hides equipment slot 3 and clears end, so it fires once.
        if ( taskNumber == tasks.Length ) {
            if ( end ) {
                medicEquipments[ taskNumber - 1 ].SetActive( false );
                endTestButton.SetActive( true );
                dialogue.NextDialogue();
                end = false;
            }
        }

        else if ( tasks[ taskNumber ].taskEnd && taskNumber != tasks.Length ) {
            tasks[ taskNumber ].taskbuton.interactable = false;
            tasks[ taskNumber ].taskbuton.GetComponent<UnityEngine.UI.Image>().raycastTarget = false;
            if ( tasks[ taskNumber ].TutorialImage )
                tasks[ taskNumber ].TutorialImage.SetActive( false );
            MessageBox.instance.HideMessage();
            taskNumber++;

            if ( taskNumber == tasks.Length )
                return;
            // taskState rises with taskNumber from Cutting, so its enum value equals the task
            // index while steps remain.
            taskState++;

            if ( taskState == States.Scissors ) {
                if ( appendixCuttingPanel )
                    appendixCuttingPanel.SetActive( true );
                tasks[ 0 ].taskItem[ 0 ].SetActive( false );
                tasks[ 1 ].taskItem[ 1 ].SetActive( false );

            }
            if ( taskState == States.Stitching ) {
                // GetComponent needs a ScalpelSlider on this same object to play the closing
                // sprites.
                GetComponent<ScalpelSlider>().AppendixClose();
                tasks[ taskNumber - 1 ].taskPlacement.SetActive( false );

            }
            tasks[ taskNumber ].taskbuton.interactable = true;
            tasks[ taskNumber ].taskbuton.GetComponent<UnityEngine.UI.Image>().raycastTarget = true;
            if ( tasks[ taskNumber ].TutorialImage )
                tasks[ taskNumber ].TutorialImage.SetActive( true );
            dialogue.NextDialogue();
        }
    }




    public void EndTask () {
        // Only marks the step done; the button switch and dialogue wait for the next Update.
        medicEquipments[ taskNumber ].SetActive( false );
        tasks[ taskNumber ].taskEnd = true;
        end = true;
    }

    public void SelectedItem ( int objNumber ) {
        medicEquipments[ objNumber ].SetActive( true );
        // Slides the tray to x 400 over 0.6 seconds; SidePanelMove brings it back to 0.
        LeanTween.moveX( equipmentsTray.GetComponent<RectTransform>(), 400, 0.6f ).setEase( LeanTweenType.easeOutSine ).setDelay( 0.0f );
        tasks[ taskNumber ].taskPlacement.SetActive( true );
        if ( tasks[ taskNumber ].Message != string.Empty )
            MessageBox.instance.ShowMessage( tasks[ taskNumber ].Message );
    }
    public void ActiveItem ( int num ) {
        medicEquipments[ taskNumber ].SetActive( false );
        tasks[ taskNumber ].taskItem[ num ].SetActive( true );
    }
    public void SidePanelMove () {

        LeanTween.moveX( equipmentsTray.GetComponent<RectTransform>(), 0, 0.6f ).setEase( LeanTweenType.easeOutSine ).setDelay( 0.0f );



    }

    public void EndTest () {
        ApendixManager.Instance.CheckNextPanel();

    }


}
