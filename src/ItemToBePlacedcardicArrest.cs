/*
 * Serves as a named drop slot and runs the shock effect. A slot takes a drop only when it is empty
 * and its name matches the dragged object's name. The second accepted drop across all slots shows
 * the shock button and advances the dialogue. Pressing shock logs an analytics design event, plays
 * a looping sprite flash with a sound for 1.6 s, and moves to the next panel two seconds after
 * that.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemToBePlacedcardicArrest : MonoBehaviour, IDropHandler {
    public GameObject shockButton;
    public Image shockImage;
    public Sprite[] shockSprites;
    public DialogueSystem dialogue;
    public bool IsDestroy;
    public GameObject Tutorial;

    public static int counter = 0;
    public GameObject item {
        get {
            if (transform.childCount > 0) {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    public void OnDrop(PointerEventData eventData) {
        // The name match pairs each dragged object with its own slot.
        if (!item && gameObject.name == DragHandlerCardicArrest.beingDragged.name) {

            if (Tutorial) {
                Tutorial.SetActive(false);
                if (IsDestroy) {
                    Destroy(Tutorial);

                }
            }
            counter++;
            DragHandlerCardicArrest.beingDragged.transform.SetParent(transform);
            // counter is static and reset in OnDisable, so both drops count toward this check even
            // when they land on different slots.
            if (counter == 2) {
                shockButton.SetActive(true);
                dialogue.NextDialogue();
            }
        }


    }
    public void HeartEffects() {
        SingeltonBase<GAManager>.Instance.LogDesignEvent("Activity:ShockButtonPressed:Level"+UserPrefs.currentLevel);
        shockImage.gameObject.SetActive(true);
        StartCoroutine(Effect());
        StartCoroutine(StopAll());
        SingeltonBase<SoundManager>.Instance.PlayShockSound();
     
    }


    /// <summary>
    /// Shows sprites 0, 1 and 2 at 0.05 s each and restarts at 0 after the third, looping until
    /// StopAll halts it.
    /// </summary>
    IEnumerator Effect() {
        for (int i = 0; i < shockSprites.Length; i++) {
            shockImage.sprite = shockSprites[i];
            yield return new WaitForSeconds(0.05f);
            if (i == 2) {
                i = -1;
            }
        }
    }

    IEnumerator StopAll() {
        yield return new WaitForSeconds(1.6f);
        shockImage.gameObject.SetActive(false);
        // Invoke is not a coroutine, so the StopAllCoroutines call below ends Effect but leaves
        // EndLevel scheduled.
        Invoke("EndLevel", 2);
        StopAllCoroutines();
    }

    private void EndLevel() {
        ApendixManager.Instance.CheckNextPanel();
    }

    private void OnDisable() {
        counter = 0;
    }
}
