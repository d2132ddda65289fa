/*
 * Runs the main menu. It unfreezes time after a game over, shows the saved highscore and wires the
 * four sound and music buttons. It then shows the on or off icon that matches each saved setting.
 * Sound is applied as the global listener volume of 0 or 1. Music is applied by muting the
 * AudioSource on the persistent "Music" object.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuManagerScript : MonoBehaviour {

    public Button SoundOn;
    public Button SoundOff;
    public Button MusicOn;
    public Button MusicOff;
    public GameObject SoundOn1;
    public GameObject SoundOff1;
    public GameObject MusicOn1;
    public GameObject MusicOff1;
    public Text HighScoreText;
    public Text HighScoreText2;
    public AudioSource source;
    public AudioSource source2;

    // Use this for initialization
    void Start () {

        Time.timeScale = 1;

        source = GetComponent<AudioSource>();

        // Requires an object named "Music" carrying a MusicManager. Its AudioSource is what the
        // music buttons mute.
        GameObject MusicObject = GameObject.Find("Music");
        MusicManager MusicScript = MusicObject.GetComponent<MusicManager>();

        source2 = MusicScript.GetComponent<AudioSource>();

        HighScoreText.text = PlayerPrefs.GetInt("Highscore").ToString();
        HighScoreText2.text = PlayerPrefs.GetInt("Highscore").ToString();

        Button SoundOnButton = SoundOn.GetComponent<Button>();
        SoundOnButton.onClick.AddListener(SetSoundOn);

        Button SoundOffButton = SoundOff.GetComponent<Button>();
        SoundOffButton.onClick.AddListener(SetSoundOff);

        Button MusicOnButton = MusicOn.GetComponent<Button>();
        MusicOnButton.onClick.AddListener(SetMusicOn);

        Button MusicOffButton = MusicOff.GetComponent<Button>();
        MusicOffButton.onClick.AddListener(SetMusicOff);

        // A first launch defaults sound to on. Without this, GetInt would return 0 and the game
        // would start muted.
        if (!PlayerPrefs.HasKey("Sound"))
        {
            PlayerPrefs.SetInt("Sound", 1);

            source = GetComponent<AudioSource>();
            AudioListener.volume = PlayerPrefs.GetInt("Sound");
        }
        // The saved value picks which icon is active, and the sound toggle is applied at once.
        if (PlayerPrefs.GetInt("Sound") == 0)
        {
            SoundOn1.SetActive(false);
            SoundOff1.SetActive(true);

            source = GetComponent<AudioSource>();
            AudioListener.volume = PlayerPrefs.GetInt("Sound");
        }

        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            SoundOn1.SetActive(true);
            SoundOff1.SetActive(false);

            source = GetComponent<AudioSource>();
            AudioListener.volume = PlayerPrefs.GetInt("Sound");
        }

        // No default is written here. MusicManager sets "Music" to 1 in Awake when the key is
        // missing, and a missing key would read 0 and show the off icon.
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            MusicOn1.SetActive(false);
            MusicOff1.SetActive(true);
        }
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            MusicOn1.SetActive(true);
            MusicOff1.SetActive(false);
        }

    }

    // Update is called once per frame
    void Update () {
       
    }

    void SetSoundOn()
    {

        // Saves 1 and then sets the listener volume from the saved value, so the setting persists
        // and takes effect at once. HandScript and ControllerTouch read the same key on their
        // Start.
        PlayerPrefs.DeleteKey("Sound");
        PlayerPrefs.SetInt("Sound", 1);

        source = GetComponent<AudioSource>();
        AudioListener.volume = PlayerPrefs.GetInt("Sound");
    }

    void SetSoundOff()
    {

        PlayerPrefs.DeleteKey("Sound");
        PlayerPrefs.SetInt("Sound", 0);

        source = GetComponent<AudioSource>();
        AudioListener.volume = PlayerPrefs.GetInt("Sound");
    }

    void SetMusicOn()
    {

        PlayerPrefs.DeleteKey("Music");
        PlayerPrefs.SetInt("Music", 1);
        // Only the music source is muted, so sound effects keep the "Sound" volume.
        source2.mute = false;

    }

    void SetMusicOff()
    {
        PlayerPrefs.DeleteKey("Music");
        PlayerPrefs.SetInt("Music", 0);
        source2.mute = true;

    }


}
