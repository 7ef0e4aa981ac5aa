/*
 * Turns two UI sliders into one-way gestures: each handler pushes a backward drag back to the
 * furthest value reached. Reaching maxValue finishes a CuttingPanelManager step, directly for the
 * scalpel and after a sprite sequence for the opening. AppendixClose, called by the manager on
 * entering Stitching, plays the closing sprites.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class ScalpelSlider : MonoBehaviour {
    public GameObject dotedLines;
    public Slider SclaperSlider;
    public Slider cutOpeningSlider;
    public Image cutOpeningImage;
    public Image cutClosingImage;
    public Sprite[] cutOpeningSprites;
    public Sprite[] appendixOutSprites;
    public Sprite[] appendixCloseSprites;
    public Image animShow;
    float prevCutOpeningVal, prevScalpelVal;
    bool soundPlay;
    bool cutOpened;

    public void ChangeVal () {
        if ( SclaperSlider.value < prevScalpelVal ) {
            SclaperSlider.value = prevScalpelVal;

        }
        else {
            prevScalpelVal = SclaperSlider.value;
            // The soundPlay flag and the 0.65 second delay limit the cut sound to one start per
            // 0.65 seconds of forward dragging.
            if ( !soundPlay ) {
                SoundManager.Instance.PlayCutSound();
                soundPlay = true;
                StartCoroutine( SoundDelay() );
            }


        }
        if ( SclaperSlider.value == SclaperSlider.maxValue ) {
            dotedLines.SetActive( false );
            CuttingPanelManager.Instance.EndTask();
            SclaperSlider.gameObject.SetActive( false );
        }
    }

    IEnumerator SoundDelay () {
        yield return new WaitForSeconds( 0.65f );
        soundPlay = false;
    }
    public void CutOpening () {
        if ( cutOpeningSlider.value < prevCutOpeningVal ) {
            cutOpeningSlider.value = prevCutOpeningVal;
        }
        else {
            prevCutOpeningVal = cutOpeningSlider.value;

        }

        if ( cutOpeningSlider.value == cutOpeningSlider.maxValue ) {
            // A drag back snaps to the end again; the opening plays and ends the step only once.
            if ( cutOpened )
                return;
            cutOpened = true;
            animShow.gameObject.SetActive( true );
            StartCoroutine( AnimPlayDelay() );
        }
        else {
            // Below the maximum, the frame is the whole-number part of the value: with maxValue 5,
            // a value of 2.7 shows sprite 2 and values up to 4.99 read index 4, so from a minimum
            // of 0 the array needs maxValue entries.
            cutOpeningImage.sprite = cutOpeningSprites[ Mathf.FloorToInt( cutOpeningSlider.value ) ];
        }


    }

    IEnumerator AnimPlayDelay () {
        foreach ( Sprite spr in appendixOutSprites ) {

            animShow.sprite = spr;
            // 0.01 seconds is shorter than a typical frame, so the sequence advances about one
            // sprite per frame.
            yield return new WaitForSeconds( 0.01f );
        }
        CuttingPanelManager.Instance.EndTask();
    }

    public void AppendixClose () {
        // The closing sequence is skipped when the root object is named RealScoliosis(Clone),
        // which leaves the closing image hidden.
        if ( transform.root.name == "RealScoliosis(Clone)" )
            return;
        StartCoroutine( AnimPlayDelayClose() );
    }


    IEnumerator AnimPlayDelayClose () {
        foreach ( Sprite spr in appendixCloseSprites ) {

            animShow.sprite = spr;
            yield return new WaitForSeconds( 0.04f );
        }
        animShow.gameObject.SetActive( false );
        cutClosingImage.gameObject.SetActive( true );
    }
}
