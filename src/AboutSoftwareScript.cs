/*
 * Fades a UI panel in when it starts and, once Exit is called, fades it back out and then destroys
 * its own object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AboutSoftwareScript : MonoBehaviour
{
    public CanvasGroup canvasGroup;
    // Start is called before the first frame update
    void Start()
    {
        canvasGroup.alpha = 0;
        StartCoroutine(FadeIn());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator FadeIn()
    {
        while(canvasGroup.alpha < 1)
        {
            // At 5 alpha per second a full fade takes about 0.2 s; setting alpha after the loop
            // removes any overshoot past 1 (or below 0 in FadeOut).
            canvasGroup.alpha += 5f * Time.deltaTime;
            yield return null;
        }

        canvasGroup.alpha = 1;
    }

    IEnumerator FadeOut()
    {
        while(canvasGroup.alpha > 0)
        {
            canvasGroup.alpha -= 5f * Time.deltaTime;
            yield return null;
        }
        canvasGroup.alpha = 0;
        Destroy(gameObject);
    }

    public void Exit()
    {
        StartCoroutine(FadeOut());
    }
}
