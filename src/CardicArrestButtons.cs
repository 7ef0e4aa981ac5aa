/*
 * Drives a sequence of three switches and then two sliders. Each switch press swaps a sprite and
 * bumps a static counter, and the third press unlocks the horizontal slider. Moving the horizontal
 * slider to its maximum unlocks the vertical slider. Moving the vertical slider to its maximum
 * advances the dialogue and the panel. Every instance shares the counter, and disabling any one of
 * them resets it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CardicArrestButtons : MonoBehaviour {
    /// <summary>
    /// Static, so presses on different switch components add up toward the unlock.
    /// </summary>
    public static int counter = 0;
    public GameObject tick;
    public GameObject horizontalSliderAnim;
    public GameObject verticalSliderAnim;
    public Image imageToreplace;
    public Slider horizontalSlider;
    public Slider verticalSlider;

    public DialogueSystem dialogue;

    public void SwitchOn(Sprite newImage) {
        StartCoroutine(Tick());
        imageToreplace.sprite = newImage;
        counter++;
        Debug.Log(counter);
        // Only the exact third press unlocks; later presses push counter past 3 and do nothing
        // more.
        if (counter == 3) {
            horizontalSlider.interactable = true;

        }
    }
    /// <summary>
    /// After half a second of tick feedback, an instance missing either slider reference disables
    /// its button and hides its image, so that button can be pressed once.
    /// </summary>
    IEnumerator Tick() {
        tick.SetActive(true);
        yield return new WaitForSeconds(.5f);
        tick.SetActive(false);
        if (!verticalSlider || !horizontalSlider) {
            GetComponent<Button>().interactable = false;
            GetComponent<Image>().enabled = false;
        }

    }


    public void SliderValChange() {

        if (horizontalSlider.value == horizontalSlider.maxValue) {

            verticalSlider.interactable = true;
            horizontalSliderAnim.SetActive(false);
            verticalSliderAnim.SetActive(true);
            StartCoroutine(Tick());
        }


    }

    public void SliderValChange1() {

        // Reaching the top locks the vertical slider so the dialogue and panel advance happen
        // once.
        if (verticalSlider.value == verticalSlider.maxValue) {
            verticalSliderAnim.SetActive(false);
            verticalSlider.interactable = false;
            dialogue.NextDialogue();
            StartCoroutine(Tick());
            ApendixManager.Instance.CheckNextPanel();
        }


    }

    private void OnDisable() {
        counter = 0;
    }
}
