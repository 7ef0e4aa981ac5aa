/*
 * Grows the attached Image's fill each frame at Animation_Rate per second, looping endlessly.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoopFillingBar : MonoBehaviour
{
    public float Animation_Rate;
    public Image image;
    void Start()
    {
        image = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        image.fillAmount += Animation_Rate * Time.deltaTime;
        // Wraps a full bar back to empty.
        image.fillAmount %= 1f;
    }
}
