/*
 * Scores the player's hand through trigger contacts and ends the run. A collider tagged
 * "OtherHand" adds Multiplier to Score. "OtherPerfect" raises the multiplier and gives at least
 * two streak hits before it resets. "Ground" resets both. Hand and ground contacts also flag the
 * ControllerTouch arm and schedule its return. When Lives is at or below zero, Update shows the
 * end screen, saves the score and highscore, clears the "OtherHand" objects and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandScript : MonoBehaviour {

    public int Score;
    public GameObject Arm;
    public GameObject DeadScreen;
    public GameObject Spawner;
    public Text ScoreText;
    public Text FinalScoreText;
    public Text FinalScoreText2;
    public Text HighScoreText;
    public Text HighScoreText2;
    public Text MultiplierText;
    public int Multiplier;
    public AudioClip ClapSound1;
    public AudioClip ClapSound2;
    public AudioClip ClapSound3;
    public AudioClip FailSound;
    AudioSource source;

    public bool ItIsAHit;
    public int Lives;

    public Image CoolFill;

    public int perfectStreak;
    void Start()
    {
        source = GetComponent<AudioSource>();
        AudioListener.volume = PlayerPrefs.GetInt("Sound");

        Lives = 1;
        ItIsAHit = false;
        Multiplier = 1;

        source = GetComponent<AudioSource>();
        perfectStreak = 0;

        // Counts game rounds across sessions. LoadOnClick2 reads this value to decide whether to
        // offer an ad.
        PlayerPrefs.SetInt("Round", PlayerPrefs.GetInt("Round") + 1);
    }
    void Update()
    {


        if(Lives <= 0)
        {
            DeadScreen.SetActive(true);
            Spawner.gameObject.SetActive(false);

            PlayerPrefs.SetInt("CurrentScore", Score);

            // The stored highscore only ever rises. A missing key reads as 0.
            if(PlayerPrefs.GetInt("Highscore") < Score)
            {
                PlayerPrefs.SetInt("Highscore", Score);
            }

            FinalScoreText.text = Score.ToString();
            FinalScoreText2.text = Score.ToString();
            ScoreText.text = " ";
            HighScoreText.text = PlayerPrefs.GetInt("Highscore").ToString();
            HighScoreText2.text = PlayerPrefs.GetInt("Highscore").ToString();
            FinalScoreText.text = Score.ToString();


            // Freezing waits 0.3 s of game time, so motion still running can finish before
            // timeScale drops to 0.
            Invoke("Freeze", 0.3f);


            GameObject[] balls = GameObject.FindGameObjectsWithTag("OtherHand");
            foreach (GameObject go in balls)
            {
                Destroy(go);
            }

            Arm.gameObject.SetActive(false);

        }

    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "OtherHand")
        {
            Score = Score + Multiplier;
            ScoreText.text = Score.ToString();

            // Each hand hit uses up one streak hit. After a perfect sets it to 2, the second hand
            // hit brings it to 0 and drops the multiplier back to 1. Without a perfect it falls
            // below zero, and the reset check is skipped.
            perfectStreak--;

            if(perfectStreak == 0)
            {
                Multiplier = 1;
                MultiplierText.text = " ";
            }

            int whichSound = Random.Range(0, 3);

            if(whichSound == 0)
            {
                source.PlayOneShot(ClapSound1, 1f);
            }
            if (whichSound == 1)
            {
                source.PlayOneShot(ClapSound2, 1f);
            }
            if (whichSound == 2)
            {
                source.PlayOneShot(ClapSound3, 1f);
            }

            ItIsAHit = true;

     

            ControllerTouch ArmScript = Arm.GetComponent<ControllerTouch>();
            ArmScript.IsAHit = true;

            // The arm returns after 100 / SwingSpeed seconds. For example, a speed of 210 gives
            // about 0.48 s.
            Invoke("BackToOrig", (100 / ArmScript.SwingSpeed));


           

            
        }

        if(other.gameObject.tag == "OtherPerfect")
        {

            // The streak is topped up to 2 but never lowered, while Multiplier keeps growing with
            // each perfect. Starting at 1, the first perfect makes it 2 and shows "× 2".
            if(perfectStreak < 2)
            {
                perfectStreak = 2;
            }

            Multiplier++;

            if (Multiplier == 1)
            {
                MultiplierText.text = " ";
            }
            if (Multiplier >= 2)
            {
                MultiplierText.text = "× " + Multiplier.ToString();
            }

        }

        if (other.gameObject.tag == "Ground")
        {
            ControllerTouch ArmScript = Arm.GetComponent<ControllerTouch>();
            ArmScript.IsAHit = true;

            Invoke("BackToOrig", (100 / ArmScript.SwingSpeed));

            // Hitting the ground ends any streak and multiplier, but it does not change Score or
            // Lives.
            perfectStreak = 0;

            Multiplier = 1;
            MultiplierText.text = " ";
            ItIsAHit = false;
            
        }



    }

    void BackToOrig()
    {
        // Snaps the arm home, disables the hand collider, clears IsAHit and stops the forward
        // swing.
        ControllerTouch ArmScript = Arm.GetComponent<ControllerTouch>();
        ArmScript.BackToOriginal();
        ArmScript.SwingForward = false;
    }

    void Freeze()
    {
        Time.timeScale = 0;
    }
}
