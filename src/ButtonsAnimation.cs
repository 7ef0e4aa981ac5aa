/*
 * Loops a pulse on this object's rect, growing its size by ten percent over half a second and
 * back. On an object named "ImageAnim" it also sweeps the image fill.
 */
using UnityEngine;

public class ButtonsAnimation : MonoBehaviour
{
    public RectTransform mainButton;
    void Start()
    {
        mainButton= GetComponent<RectTransform>();
       
        LeanTween.size(mainButton, mainButton.sizeDelta *1.1f, .5f).setDelay(0.1f).setEaseInOutCirc().setRepeat(500).setLoopPingPong();


        InvokeRepeating("ImageAnim", 0.1f, 0.1f);
    }

    /// <summary>
    /// Runs every 0.1 s and raises the fill by 0.1 per tick, so the fill reaches 1 after about ten
    /// ticks (one second) and then wraps to 0.
    /// </summary>
    private void ImageAnim()
    {
        if(gameObject.name == "ImageAnim")
        {
            GetComponent<UnityEngine.UI.Image>().fillAmount += 0.1f;

            if(GetComponent<UnityEngine.UI.Image>().fillAmount == 1)
            {
                GetComponent<UnityEngine.UI.Image>().fillAmount = 0;
            }
        }
       
    }
}
