/*
 * Wires the attached button so a click hides the typing-sound object, shows the timer HUD when a
 * HUD manager instance exists, and hides the button itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonEvent : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        GetComponent<Button>().onClick.AddListener(() => {
            Start_Game();
        });
    }
    public AudioSource TextTypeSound;
    /// <summary>
    /// Deactivating its own object means this can start the game only once unless something turns
    /// the button back on.
    /// </summary>
    public void Start_Game() {
        if (TextTypeSound != null) {
            TextTypeSound.gameObject.SetActive(false);
        }
        if (HUDManager.instance) {
            HUDManager.instance.Timer_Hud.SetActive(true);
        }
        gameObject.SetActive(false);
    }
}
