/*
 * On StraightBone, steps the back image through each backBone sprite in order with a 0.01 s wait
 * between them, ending on the last sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScrewTight : MonoBehaviour {


    public Sprite[] backBone;

    public Image back;

	public void StraightBone()
	{
		StartCoroutine(AnimPlayDelay());
	}

	IEnumerator AnimPlayDelay() {
        foreach (var sprite in backBone)
        {
            back.sprite = sprite;
            yield return new WaitForSeconds(0.01f);
        }
    }
}
