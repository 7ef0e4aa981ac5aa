/*
 * Counts stitches in a static counter shared by every instance and cleared whenever any instance
 * is disabled. Cut swaps the sprite and, when the count equals ReqNoOfStitches, ends the task on
 * whichever of the two managers is in the scene. Stitch adds one stitch, steps myImage through the
 * stitch frames on a repeating invoke, plays the sound, hides the wound and turns the drag handler
 * back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class StitchingWound : MonoBehaviour
{
    public GameObject removeImage;
    public Sprite[] stitchImage;
    public Image appendixImage;
    public Sprite cutClosingImages;
    public static int countStitch = 0;
    public Image myImage;
    public Image ImageAnim;
    public bool IsNewMethod;
    public Sprite StitchImage;
    /// <summary>
    /// Checked per instance against the shared countStitch.
    /// </summary>
    public int ReqNoOfStitches = 3;
    public GameObject Wound;
    public DraggHandler stitchDraggHandler;
    private int stitchIndex;
    public float Stitch_Rate = 0.01f;
    public GameObject TutorialImage;

    private void Start()
    {
        if (!myImage)
        {
            myImage = GetComponent<Image>();
        }
    }

    void OnEnable()
    {
        if (removeImage) {
            removeImage.SetActive(false);
        }
    }

    public void Cut(Sprite nextImage)
    {
        if (TutorialImage)
        {
            TutorialImage.SetActive(false);
        }
        countStitch += 1;
        Debug.Log(countStitch + " : " + ReqNoOfStitches);
        appendixImage.sprite = nextImage;
        // Equality means only the exact call ends the task: with the default 3, the third stitch
        // ends it and later ones do not.
        if (countStitch == ReqNoOfStitches)
        {
            Debug.Log("Complete called on " + gameObject);
            // Each manager's Instance is used only after a scene search finds that manager.
            if (FindObjectOfType<CuttingPanelManager>())
            {
                CuttingPanelManager.Instance.EndTask();
            }
            if (FindObjectOfType<CutAndWoundManager>())
            {
                CutAndWoundManager.Instance.EndTask();
            }
        }
    }

    public void Stitch()
    {
        if (StitchImage)
        {
            Cut(StitchImage);
        }
        AnimPlayDelay();
        SingeltonBase<SoundManager>.Instance.PlayStitchSound();
        if (Wound)
        {
            Wound.SetActive(false);
        }
        if (stitchDraggHandler)
        {
            stitchDraggHandler.enabled = true;
        }
        Debug.Log("Stitching");
    }
    void AnimPlayDelay()
    {
        myImage.enabled = true;
        // The first frame shows after 0.01 s, then one every Stitch_Rate seconds; five frames at
        // the default 0.01 finish in about 0.05 s.
        InvokeRepeating("InvokeStitching", 0.01f, Stitch_Rate);
    }
    void InvokeStitching()
    {
        Debug.Log("assign sprite");
        myImage.sprite = stitchImage[stitchIndex];
        stitchIndex++;
        // The repeat stops once the last frame is assigned: with four sprites, stitchIndex reaches
        // 4 on the fourth call.
        if (stitchIndex >= stitchImage.Length && IsInvoking("InvokeStitching"))
        {
            this.CancelInvoke("InvokeStitching");
        }
    }
    private void OnDisable()
    {
        // Disabling any one instance clears the count for all of them.
        countStitch = 0;
    }
}
