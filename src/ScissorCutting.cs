using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ScissorCutting : MonoBehaviour
{
    /// <summary>
    /// Static, so taps on different buttons add to one total; each threshold check (3 for Cut, 6
    /// for drill or screw) resets it to 0.
    /// </summary>
    public static int count = 0;
    public GameObject nextDrill;
    public GameObject nextScrew;
    public GameObject drill;
    public GameObject screw;
    public GameObject stitchArea;
    public GameObject screwes;
    public Sprite[] drillSprites;
    public Sprite[] screwSprites;
    public Sprite[] backCloseSprites;
    public Image appendixImage;
    public Image backImage;
    public Image animShow;
    public Image animShowScrew;
    public GameObject Tutorial;

    /// <summary>
    /// The third call across all instances ends the cutting task and sets the shared count back to 0.
    /// </summary>
    public void Cut(Sprite nextImage)
    {
        if (Tutorial)
        {
            Tutorial.SetActive(false);
        }
        count += 1;
        appendixImage.sprite = nextImage;
        if (count == 3)
        {
            count = 0;
            CuttingPanelManager.Instance.EndTask();
        }
    }

    public void Drill()
    {
        if (Tutorial)
        {
            Tutorial.SetActive(false);
        }
        // The tool stays hidden until the animation ends and the coroutine shows it again.
        drill.SetActive(false);
        count += 1;
        transform.GetChild(0).gameObject.SetActive(true);
        // Locking the button stops a second tap from counting the same spot twice.
        GetComponent<Button>().interactable = false;
        StartCoroutine(AnimPlayDelay());
    }

    public void Screw()
    {
        if (Tutorial)
        {
            Tutorial.SetActive(false);
        }
        screw.SetActive(false);
        count += 1;
        transform.GetChild(0).gameObject.SetActive(true);
        GetComponent<Button>().interactable = false;
        
         StartCoroutine(AnimPlayDelayScrew());
    }

    IEnumerator AnimPlayDelay()
    {
        foreach (var item in drillSprites)
        {
            animShow.sprite = item;
            yield return new WaitForSeconds(0.05f);
        }
        if (nextDrill)
        {
            nextDrill.SetActive(true);
        }
        drill.SetActive(true);
        // The count is read after the animation, so with six drill spots the first coroutine to
        // finish after the sixth tap sees 6 and ends the phase.
        if (count == 6)
        {
            screwes.SetActive(true);
            drill.SetActive(false);
            count = 0;
            CuttingPanelManager.Instance.EndTask();
        }
        Destroy(gameObject);
    }
    IEnumerator AnimPlayDelayScrew()
    {
        foreach (var item in screwSprites)
        {
            if (!animShowScrew.gameObject.activeSelf)
            {
             animShowScrew.gameObject.SetActive(true);
            }
         animShowScrew.sprite = item;
            yield return new WaitForSeconds(0.05f);
        }
        if (nextScrew)
        {
            nextScrew.SetActive(true);
        }
        screw.SetActive(true);
        // At 6 this object is not destroyed here, because BackClose runs as a coroutine on it;
        // BackClose destroys the object itself after the last frame.
        if (count == 6)
        {
            screwes.SetActive(false);
            screw.SetActive(false);
            count = 0;
            StartCoroutine(BackClose());
            
        }
        else
        {
            Destroy(gameObject);
        }
    }
    IEnumerator BackClose()
    {
        Destroy(GameObject.Find("rod1"));
        Destroy(GameObject.Find("rod2"));
        foreach (var item in backCloseSprites)
        {
        
            backImage.sprite = item;
            yield return new WaitForSeconds(0.05f);
            
        }
        // The task ends only after every closing frame has shown, and the stitching area appears
        // then.
        CuttingPanelManager.Instance.EndTask();
        
        stitchArea.SetActive(true);
        backImage.gameObject.SetActive(false);
        
        Destroy(gameObject);
    }

}
