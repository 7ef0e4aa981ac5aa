/*
 * Runs an intro screen. On Start it splits the text into words, turns literal backslash-n pairs
 * into line breaks, and starts a coroutine that types the text one character at a time. At the
 * same moment, LeanTween moves and scales the doctor and patient images. A typing sound plays for
 * each character when UserPrefs.isSound allows it, and it is switched off once the last character
 * shows. Pressing the start button hides the sound object, shows the HUD timer if a HUDManager
 * exists, and deactivates this screen.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DescriptionScreen : MonoBehaviour
{

    [Header("Text Animator")]

    public Text TextContainer;
    public string TextToAnimate;
    public AudioSource TextTypeSound;
    public float startDelay;
    public float AnimDelay;

    [Header("Doctor Animator")]

    public RectTransform docImage;
    public LeanTweenType docTweenType;
    public LeanTweenType docScaleTweenType;
    public Vector3 docFinalPostion;
    public Vector3 docFinalScale;
    public float docAnimtime;

    [Header("Patient Animator")]

    public RectTransform patientImage;
    public LeanTweenType patientTweenType;
    public LeanTweenType patientScaleTweenType;
    public Vector3 patientFinalPostion;
    public Vector3 patientFinalScale;
    public float patientAnimtime;

    public float WordsCount;

    public string[] words;

    public Button Game_Start_Btn;

    private void Start()
    {
        if(Game_Start_Btn != null)
        {
            Game_Start_Btn.onClick.AddListener(() => {
                Start_Game();
            });
        }

        // The split happens before the newline replacement, so words and WordsCount come from the
        // raw text; for example, "a b" gives 2.
        words = TextToAnimate.Split(' ');
        WordsCount = words.Length;

        // Each two-character backslash-n sequence from the Inspector becomes one real newline, so
        // the typed text gets one character shorter per break.
        TextToAnimate = TextToAnimate.Replace("\\n", "\n");

        //Starting a coroutine
        AnimateText();
        AnimateDoc();
        AnimatePatient();
    }

    public void Start_Game()
    {
        if(TextTypeSound!=null){
            TextTypeSound.gameObject.SetActive(false);
        }
        
        if (HUDManager.instance)
            HUDManager.instance.Timer_Hud.SetActive(true);
        // Deactivating this object also stops any typing coroutine that is still running.
        gameObject.SetActive(false);
    }

    public void AnimateText()
    {
        StartCoroutine(AnimateTextCoroutine(startDelay,AnimDelay));
    }
    IEnumerator AnimateTextCoroutine(float startDelay,float AnimDelay)
    {
        yield return new WaitForSeconds(startDelay);
        int currentIndex = 0;
        //Following operation will perform till every character is not displayed
        string textToShow = string.Empty;
        // Each pass appends one character and then waits AnimDelay, so a 20-character text takes
        // about startDelay + 20 * AnimDelay seconds. An empty text shows nothing and leaves the
        // sound object active.
        while (currentIndex<TextToAnimate.Length)
        {

            //Adding next character by slicing the actual text

            textToShow += TextToAnimate[currentIndex];
            TextContainer.text = textToShow;
            if (UserPrefs.isSound && TextTypeSound)
            {
                TextTypeSound.PlayOneShot(TextTypeSound.clip);
            }
            currentIndex++;
            // This is checked after the increment, so the sound object is disabled as the final
            // character appears, before the last wait.
            if (currentIndex >= TextToAnimate.Length)
            {
                Debug.Log("Text Stop");
                if (TextTypeSound)
                    TextTypeSound.gameObject.SetActive(false);
            }

            //Wait for sometime before next iteration
            yield return new WaitForSeconds(AnimDelay);
        }
    }

    /// <summary>
    /// The doctor is moved and scaled, as the patient is.
    /// </summary>
    public void AnimateDoc()
    {          
        LeanTween.move(docImage,docFinalPostion,docAnimtime).setEase(docTweenType);
        LeanTween.scale(docImage,docFinalScale,docAnimtime).setEase(docScaleTweenType);
    }

    public void AnimatePatient()
    {       
        LeanTween.move(patientImage, patientFinalPostion, patientAnimtime).setEase(patientTweenType);
        LeanTween.scale(patientImage,patientFinalScale , patientAnimtime).setEase(patientScaleTweenType);
    }
}
