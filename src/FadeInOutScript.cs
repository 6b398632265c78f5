/*
 * Shows a UI image, raises its alpha from 0 to 0.8 and lowers it back to 0, then hides it. Each
 * half takes about 0.8 seconds of scaled time, stepped once per frame by the coroutine that
 * FadeInOut starts on this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FadeInOutScript : MonoBehaviour
{
    /// <summary>By clicking on Fade the fading image will turn on for some time to give a smooth transition.</summary>
    public void FadeInOut(Image fadeImage)
    {
        StartCoroutine(Fade(fadeImage));
    }
    IEnumerator Fade(Image fadeImage)
    {
        fadeImage.gameObject.SetActive(true);
        Color tempColor = fadeImage.color;

        tempColor.a = 0;
        // Time.deltaTime is scaled, so a timeScale of 0 stalls the fade at its current alpha.
        for (float i = 0f; i <= 0.8f; i += Time.deltaTime)
        {
            tempColor.a = i;
            fadeImage.color= tempColor;
            yield return null;
        }

        // The loop can stop just short of 0.8, so the peak is set exactly before the fade out.
        tempColor.a = 0.8f;
        fadeImage.color = tempColor;

        for (float i = 0.8f; i > 0; i -= Time.deltaTime)
        {
            tempColor.a = i;
            fadeImage.color = tempColor;
            yield return null;
        }

        tempColor.a = 0;
        fadeImage.color = tempColor;
        fadeImage.gameObject.SetActive(false);

        yield break;
    }
}
