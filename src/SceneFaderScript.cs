using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Fades a full-screen image, a frame at a time, and then loads a scene.
/// </summary>
public class SceneFaderScript : MonoBehaviour {

    public Image fadeOutUIImage;
    public float fadeSpeed;

    public enum FadeDirection
    {
        In,
        Out
    }

    // In fades the image to opaque, Out fades it to clear, by fadeSpeed per second; the scene loads
    // once the fade is done. The last step can overshoot, as in FadeInOut.
    public IEnumerator FadeAndLoadScene(FadeDirection fadeDirection, int sceneIndex)
    {
        float step = (fadeDirection == FadeDirection.In) ? fadeSpeed : -fadeSpeed;
        while ((fadeDirection == FadeDirection.In) ? fadeOutUIImage.color.a < 1.0f : fadeOutUIImage.color.a > 0.0f)
        {
            Color c = fadeOutUIImage.color;
            fadeOutUIImage.color = new Color(c.r, c.g, c.b, c.a + step * Time.deltaTime);
            yield return null;
        }
        SceneManager.LoadScene(sceneIndex);
    }
}
