/*
 * Each click on the attached button logs a line and asks the shared message box to display the
 * text set in Message_To_Show_OnClick.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonMessageLinking : MonoBehaviour {
    public string Message_To_Show_OnClick;
    // Start is called before the first frame update
    void Start() {
        GetComponent<Button>().onClick.AddListener(() => {
            Debug.Log("Event Called");
            ShowMessage();
        });


    }


    private void ShowMessage() {
        MessageBox.instance.ShowMessage(Message_To_Show_OnClick);
    }
}
