/*
 * Shows or hides a message panel through a static instance, so any code can display text without
 * holding a reference.
 */
using UnityEngine;
using UnityEngine.UI;
public class MessageBox : MonoBehaviour
{
    public static MessageBox instance;
    public GameObject messageBoxRect;
    public Text text;

    private void Awake()
    {
        // The last MessageBox to awaken replaces any earlier one.
        instance = this;
    }


    public void ShowMessage(string Message)
    {
        messageBoxRect.SetActive(true);
        text.text = Message;
    }

    public void HideMessage()
    {
        messageBoxRect.SetActive(false);
    }

}
