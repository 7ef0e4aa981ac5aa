/*
 * Acts as a slot that reacts to drops and to the pointer passing over it during the cotton,
 * ointment and sanitizer tasks. A drop parents the dragged object to an empty slot. When the
 * pointer enters, the slot reveals its first child or fades its image, stops further hits on
 * itself, and adds to static counters shared by every slot. When a count reaches its limit, the
 * current task's manager ends the task. WoundAndCutStage decides whether SceneManager1 or
 * CutAndWoundManager supplies the task state.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemToBePlaced : MonoBehaviour, IDropHandler, IPointerEnterHandler {
    public bool WoundAndCutStage;
    public SceneManager1.States itemType;
    public CutAndWoundManager.CutAndWoundEvent OnJobFinished;
    public GameObject Tutorial;
    public static int count = 0;
    public static int cottonCount = 0;

    public int NoOfitems = 4;

    /// <summary>
    /// Treats the first child as the placed item; null means the slot is empty.
    /// </summary>
    public GameObject item {
        get {
            if (transform.childCount > 0) {
                return transform.GetChild(0).gameObject;
            }
            return null;
        }
    }

    /// <summary>
    /// Only an empty slot accepts a drop, so a second item cannot stack on it.
    /// </summary>
    public void OnDrop(PointerEventData eventData) {
        if (!item && transform != null) {
            DraggHandler.beingDragged.transform.SetParent(transform);
        }
    }

    public void OnPointerEnter(PointerEventData eventData) {
        if (!WoundAndCutStage) {
            // Each slot counts once, because raycasts are blocked after the first pass. Example:
            // the fifth distinct slot wiped fires OnJobFinished with 0 and ends the task.
            if (transform.childCount > 0 && SceneManager1.Instance.taskState == SceneManager1.States.Cotton) {
                SingeltonBase<SoundManager>.Instance.PlaySwipeSound();
                Debug.Log(cottonCount);
                transform.GetChild(0).gameObject.SetActive(true);
                GetComponent<CanvasGroup>().blocksRaycasts = false;
                GetComponent<CanvasGroup>().interactable = false;
                Debug.Log("Point Finished");
                cottonCount++;
                if (cottonCount >= 5) {
                    OnJobFinished.Invoke(0f);
                    SceneManager1.Instance.EndTask();

                    // Pushing the count far below 5 keeps later entries from finishing the task
                    // again until OnDisable sets it back to 0.
                    cottonCount = -1000;
                }
            }
            else if (SceneManager1.Instance.taskState == SceneManager1.States.DecideWoundRinse || SceneManager1.Instance.taskState == SceneManager1.States.Needle || SceneManager1.Instance.taskState == SceneManager1.States.bandage) {
                // In the decision, needle and bandage states, the pointer only plays the scene
                // animation and hides any tutorial hint.
                SceneManager1.Instance.AnimPlay();
                Debug.Log("Tutorial here");
                if (Tutorial) {
                    Tutorial.SetActive(false);
                }

            }
        }
        else {
            // On the wound stage a slot reacts only when its itemType matches the current task, so
            // cotton slots ignore the ointment task and vice versa.
            if (transform.childCount > 0 && CutAndWoundManager.Instance.currenttaskState == SceneManager1.States.Cotton && itemType == SceneManager1.States.Cotton) {
                SingeltonBase<SoundManager>.Instance.PlaySwipeSound();
                transform.GetChild(0).gameObject.SetActive(true);
                GetComponent<CanvasGroup>().blocksRaycasts = false;
                GetComponent<Image>().raycastTarget = false;
                GetComponent<CanvasGroup>().interactable = false;
                LocalPlacements();
                // count is static while NoOfitems is per slot, so the limit checked is the one on
                // the slot entered last. With NoOfitems 4, the fourth wiped slot ends the task and
                // count restarts at 0.
                count++;
                if (count >= NoOfitems) {
                    Debug.Log("Item to place call");
                    CutAndWoundManager.Instance.EndTask();

                    count = 0;
                }
            }
            else if (transform.childCount > 0 && CutAndWoundManager.Instance.currenttaskState == SceneManager1.States.Ointment && itemType == SceneManager1.States.Ointment) {
                // Unlike cotton, ointment placements do not call LocalPlacements, so the wound
                // sets do not switch during this task.
                SingeltonBase<SoundManager>.Instance.PlaySwipeSound();
               
                transform.GetChild(0).gameObject.SetActive(true);
                GetComponent<CanvasGroup>().blocksRaycasts = false;
                GetComponent<Image>().raycastTarget = false;
                GetComponent<CanvasGroup>().interactable = false;
                count++;
                if (count >= NoOfitems) {
                    Debug.Log("Item to place call 2");
                    CutAndWoundManager.Instance.EndTask();

                    count = 0;
                }
            }
            else if (CutAndWoundManager.Instance.currenttaskState == SceneManager1.States.DecideWoundRinse || CutAndWoundManager.Instance.currenttaskState == SceneManager1.States.Needle || CutAndWoundManager.Instance.currenttaskState == SceneManager1.States.bandage) {
                CutAndWoundManager.Instance.AnimPlay(true);
            }
            else if (transform.childCount > 0 && CutAndWoundManager.Instance.currenttaskState == SceneManager1.States.Sanitizer && itemType == SceneManager1.States.Sanitizer) {
                // Allows one sweep every 0.2 s across all slots, because nextSweepTime is static;
                // 0 means no sweep yet. Example: a sweep at 3.0 s blocks all slots until after 3.2
                // s.
                if (nextSweepTime == 0f || nextSweepTime < Time.time) {
                    SingeltonBase<SoundManager>.Instance.PlaySwipeSound();
                    nextSweepTime = Time.time + 0.2f;
                    // The sanitizer slot fades its own image instead of revealing a child.
                    GetComponent<SpriteFade>().StartFadeImage();

                    GetComponent<CanvasGroup>().blocksRaycasts = false;
                    GetComponent<CanvasGroup>().interactable = false;
                    count++;
                    LocalPlacements();
                    if (count >= NoOfitems) {
                        OnJobFinished.Invoke(0f);
                        CutAndWoundManager.Instance.EndTask();

                        count = 0;
                        nextSweepTime = 0f;
                    }
                }
            }
        }


    }

    public int Threshold_To_Enable_Next;
    public static int LocalCount = 0;
    public GameObject[] CurrentWoundItems;
    public GameObject[] NextWoundItems;

    /// <summary>
    /// Counts placements from all slots in the static LocalCount. When the count reaches this
    /// slot's Threshold_To_Enable_Next, the current wound's objects are hidden and the next wound's
    /// are shown. Example: with a threshold of 3, the third placement swaps the sets and restarts
    /// the count at 0.
    /// </summary>
    public void LocalPlacements() {
        LocalCount++;
        Debug.Log(CutAndWoundManager.Instance.currenttaskState + " placing = " + LocalCount);
        if (LocalCount >= Threshold_To_Enable_Next) {
            LocalCount = 0;
            Debug.Log("This Wound Completed");
            if (CurrentWoundItems.Length > 0) {
                foreach (var item in CurrentWoundItems) {
                    item.SetActive(false);
                }
            }
            if (NextWoundItems.Length > 0) {
                foreach (var item in NextWoundItems) {
                    item.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Only cottonCount is reset here; count, LocalCount and nextSweepTime keep their values.
    /// </summary>
    private void OnDisable() {
        cottonCount = 0;
    }

    /// <summary>
    /// Static, so one timestamp throttles sanitizer sweeps for every slot at once.
    /// </summary>
    private static float nextSweepTime = 0;
}
