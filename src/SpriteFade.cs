/*
 * Fades the Image's alpha from 1 to 0 over fadeTime seconds, one step per frame.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fades the Image on this object out.
/// </summary>
public class SpriteFade : MonoBehaviour {
    public float fadeTime = 0.5f;

    public void StartFadeImage() {
        StartCoroutine(FadeImage());
    }

    IEnumerator FadeImage() {
        Image image = GetComponent<Image>();
        Color color = image.color;
        for (float passed = 0f; passed < fadeTime; passed += Time.deltaTime) {
            color.a = 1f - passed / fadeTime;
            image.color = color;
            yield return null;
        }
        // The loop stops before alpha reaches 0, so this step finishes the fade.
        color.a = 0f;
        image.color = color;
    }
}
