/*
 * Makes this object's Text pulse. A fade-out starts every 3 seconds from time 0 and a fade-in from
 * 1.5 seconds, and each fade lasts 1 second, so the two never overlap. The Q and E keys start the
 * same fades by hand.
 */
using UnityEngine.UI;
using System.Collections;
using UnityEngine;

public class FadeInOut : MonoBehaviour {

	void Start () {
        InvokeRepeating("FadeOut", 0f, 3f);
        InvokeRepeating("FadeIn", 1.5f, 3f);
    }
	
	void Update () {

        if (Input.GetKeyDown(KeyCode.Q))
            StartCoroutine(FadeTextToFullAlpha(1f, GetComponent<Text>()));
        if (Input.GetKeyDown(KeyCode.E))
            StartCoroutine(FadeTextToZeroAlpha(1f, GetComponent<Text>()));
    }

    public IEnumerator FadeTextToFullAlpha(float t, Text i)
    {
        // Resets alpha first, so the fade always covers the whole range whatever the current
        // alpha.
        i.color = new Color(i.color.r, i.color.g, i.color.b, 0);
        // Alpha rises by deltaTime/t each frame, which takes about 60 frames at 60 fps with t = 1.
        // The loop stops once alpha reaches or passes 1.
        while (i.color.a < 1.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a + (Time.deltaTime / t));
            yield return null;
        }
    }
    public IEnumerator FadeTextToZeroAlpha(float t, Text i)
    {
        i.color = new Color(i.color.r, i.color.g, i.color.b, 1);
        // Alpha is forced to 1 first, then lowered by deltaTime/t until it reaches or drops below
        // 0.
        while (i.color.a > 0.0f)
        {
            i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a - (Time.deltaTime / t));
            yield return null;
        }
    }

    void FadeOut()
    {
        StartCoroutine(FadeTextToZeroAlpha(1f, GetComponent<Text>()));
    }
    void FadeIn()
    {
        StartCoroutine(FadeTextToFullAlpha(1f, GetComponent<Text>()));
    }

}
