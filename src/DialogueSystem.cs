using UnityEngine;
using UnityEngine.UI;

public class DialogueSystem : MonoBehaviour {
    public GameObject startSurgeryButton;
    public GameObject nextDialogueButton;
    public string[] dialogues;
    public Text dialogueText;
    int num;
    float axis;

    void Start() {
        // Before num goes up, so on the start panel the first line shows there and later calls
        // begin at the second.
        dialogueText.text = dialogues[num];
        if (gameObject.transform.parent.name == "LevelStartPanel") {
            num++;//we don't need first dialogue as it is played on level start panel
        }
    }

    public void NextDialogue() {
        // Moves the panel back by the offset last used in MOvePanel, so MOvePanel must run first
        // or axis is 0.
        LeanTween.moveY(gameObject.GetComponent<RectTransform>(), gameObject.GetComponent<RectTransform>().anchoredPosition3D.y - axis, 0.6f).setEase(LeanTweenType.easeOutSine).setDelay(0f);
      
        if (gameObject.transform.parent.name == "LevelStartPanel") {
            dialogueText.text = dialogues[num];
        }

        num++;
        // The last line swaps the next button for the start-surgery button and does not index past
        // the end. On the start panel the line was written above, so it is not written over here.
        if (num == dialogues.Length) {
            startSurgeryButton.SetActive(true);
            nextDialogueButton.SetActive(false);
        }
        else if (gameObject.transform.parent.name != "LevelStartPanel") {
            dialogueText.text = dialogues[num];
        }



    }

    public void MOvePanel(float yAxis) {
        SingeltonBase<GameManager>.Instance.ChangeState(GameManager.SoundState.BUTTONCLICKSOUND);
        LeanTween.moveY(gameObject.GetComponent<RectTransform>(), gameObject.GetComponent<RectTransform>().anchoredPosition3D.y + yAxis, 0.6f).setEase(LeanTweenType.easeOutSine).setDelay(0f);
        axis = yAxis;
    }

    private void OnDisable() {
        // Going back to 0 means dialogue starts from the top when the panel is enabled again.
        num = 0;
    }
}
