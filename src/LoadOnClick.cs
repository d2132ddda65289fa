/*
 * Fades the screen through the scene's SceneFaderScript and then loads the scene at the given
 * build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadOnClick : MonoBehaviour {
    

    public void LoadByIndex(int sceneIndex)
    {
        StartCoroutine(FindObjectOfType<SceneFaderScript>().FadeAndLoadScene(SceneFaderScript.FadeDirection.In, sceneIndex));
    }

}
