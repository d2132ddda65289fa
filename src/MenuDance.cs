/*
 * Makes the object dance on a timer chain. After 0.35 s it turns one way for 2.5 s, pauses 0.62 s,
 * turns the other way for 2.5 s, pauses 0.62 s and repeats. Each step schedules the next with
 * Invoke, and Update applies the turn at DanceSpeed degrees per second.
 */
using UnityEngine;

public class MenuDance : MonoBehaviour {

    public float DanceSpeed;
    public bool RotateLeft;
    public bool RotateRight;

	void Start () {

        RotateLeft = false;
        RotateRight = false;

        Invoke("Dance", 0.35f);
	}
	
	void Update () {
        if (RotateLeft == true)
        {
            transform.Rotate(0, ((DanceSpeed) * Time.deltaTime), 0);
        }

        if (RotateRight == true)
        {
            transform.Rotate(0, -((DanceSpeed) * Time.deltaTime), 0);
        }

    }

    void Dance()
    {
        RotateLeft = true;
        Invoke("StopAndChange", 2.5f);
    }

    void StopAndChange()
    {
        RotateLeft = false;
        RotateRight = false;
        Invoke("Change", 0.62f);
    }

    void Change()
    {
        RotateRight = true;
        Invoke("Stop", 2.5f);
    }

    void Stop()
    {
        RotateRight = false;
        Invoke("Dance", 0.62f);
    }

}
