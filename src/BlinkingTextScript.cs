using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Toggles the Text alpha between fully visible and hidden every half second, for as long as the
/// object is active.
/// </summary>
public class BlinkingTextScript : MonoBehaviour {

    private Text text;

    // Use this for initialization
    void Start()
    {
        text = GetComponent<Text>();
        StartBlinking();
    }
    IEnumerator Blink()
    {
        while (true)
        {
            // Matches alpha by its string form: a hidden text is shown, any other is hidden.
            switch (text.color.a.ToString())
            {
                case "0":
                    text.color = new Color(text.color.r, text.color.g, text.color.b, 1);
                    yield return new WaitForSeconds(.5f);
                    break;
                case "1":
                default:
                    text.color = new Color(text.color.r, text.color.g, text.color.b, 0);
                    yield return new WaitForSeconds(.5f);
                    break;
            }
        }//end while
    }
    /// <summary>
    /// Stopping by name first keeps a repeat call from running two Blink loops.
    /// </summary>
    void StartBlinking()
    {
        StopCoroutine("Blink");
        StartCoroutine("Blink");
    }
    void StopBlinking()
    {
        StopCoroutine("Blink");
    }
}
