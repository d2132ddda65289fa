/*
 * Sets up the button on the run-end screen. If the last score was over 20 and more than 5 rounds
 * have been played, it tries to show a rewarded video first. In every case the click ends with
 * loading the "Menu" scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadOnClick2 : MonoBehaviour {

    public Button Button1;

    public void Start()
    {

        Button button1 = Button1.GetComponent<Button>();

        // Both values come from HandScript, which saves "CurrentScore" at game over and increments
        // "Round" on each game start.
        if(PlayerPrefs.GetInt("CurrentScore") > 20 && PlayerPrefs.GetInt("Round") > 5)
        {
            button1.onClick.AddListener(ShowRewardedAd);
        }

        else
        {
            button1.onClick.AddListener(BackToMenu);
        }

    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions {resultCallback = HandleShowResult};
            Advertisement.Show("video", options);
        }
        // Runs right after Show is called, whether an ad played or not, so the menu load does not
        // wait for HandleShowResult.
        BackToMenu();
    }

    /// <summary>
    /// The ad result is only logged. Nothing is granted or withheld based on it.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    public void BackToMenu()
        {
            SceneManager.LoadScene("Menu");
        }

}
