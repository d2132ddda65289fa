using UnityEngine;

public class MusicManager : MonoBehaviour {

    public AudioSource source2;
    /// <summary>
    /// The static flag survives scene loads, so the first instance is the only one kept.
    /// </summary>
    static bool created = false;

    void Awake() {
        if (!created)
        {
            // this is the first instance - make it persist
            DontDestroyOnLoad(this.gameObject);
            created = true;
        }
        else
        {
            // this must be a duplicate from a scene reload - DESTROY!
            Destroy(this.gameObject);
        }

        // This also runs on a duplicate, since Destroy takes effect at the end of the frame. A
        // missing key means music on.
        if (!PlayerPrefs.HasKey("Music"))
        {
            PlayerPrefs.SetInt("Music", 1);
            source2.mute = false;
        }
        if (PlayerPrefs.GetInt("Music") == 0)
        {
            source2.mute = true;
        }
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            source2.mute = false;
        }


    }

}
