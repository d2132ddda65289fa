/*
 * Shows a random praise word when spawned, then each frame swaps it for "PERFECT!" or "AMAZING!"
 * while the player's perfectStreak is positive. RandomVal is drawn once, so the swapped word stays
 * the same for this object's lifetime.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExplosionText : MonoBehaviour {

    public Text HitMessage;
    Color alphaColor;
    float RandomVal;

    void Start () {
        // The integer Random.Range excludes 5, so exactly one of the five branches matches.
        int RandomText = Random.Range(0, 5);
        if (RandomText == 0)
        {
            HitMessage.text = "COOL!";
        }
        if (RandomText == 1)
        {
            HitMessage.text = "NICE!";
        }
        if(RandomText == 2)
        {
            HitMessage.text = "SWEET!";
        }
        if (RandomText == 3)
        {
            HitMessage.text = "GREAT!";
        }
        if (RandomText == 4)
        {
            HitMessage.text = "GOOD!";
        }

        RandomVal = Random.value;
	}
	
	// Update is called once per frame
	void Update () {

        // The object tagged "Player" must carry a HandScript, and this lookup is repeated every
        // frame.
        GameObject playerGO = GameObject.FindGameObjectWithTag("Player");
        HandScript playerScript = playerGO.GetComponent<HandScript>();

        if (playerScript.perfectStreak > 0)
        {
            if (RandomVal < 0.5f)
            {
                HitMessage.text = "PERFECT!";
            }
            else
            {
                HitMessage.text = "AMAZING!";
            }

        }

    }
}
