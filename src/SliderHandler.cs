/*
 * When SliderEvent is called with the slider at or above its maximum, fires eventtoCall and then
 * hides this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class SliderHandler : MonoBehaviour {


    public Slider slider;

    public UnityEngine.Events.UnityEvent eventtoCall;


    // Update is called once per frame
    void Update()
    {
        // Keeps the value no higher than maxValue every frame.
        slider.value = Mathf.Clamp(slider.value, slider.value, slider.maxValue);
    }

    public void SliderEvent()
    {

        if (slider.value >= slider.maxValue)
        {
            Debug.Log("Slider Event");
            eventtoCall.Invoke();

            gameObject.SetActive(false);
        } 
    }
}
