/*
 * Wiggles the object about y. Two repeating calls, 0.1 s apart on a 0.2 s cycle, flip the
 * direction back and forth, so each way lasts about 0.1 s at 250 degrees per second, roughly 25
 * degrees. If the rotation's y quaternion component goes beyond ±0.2, the object snaps back to its
 * starting rotation.
 */
using UnityEngine;

public class HandWiggle : MonoBehaviour {

    public bool DirL;
    public bool DirR;
    public Quaternion originalRotationValue;
    private float wiggleSpeed;

    // Use this for initialization
    void Start() {

        DirL = false;
        DirR = true;

        originalRotationValue = transform.rotation;
        wiggleSpeed = 250f;
    
        InvokeRepeating("ChangeDirection", 0f, .2f);
        InvokeRepeating("ChangeDirectionAgain", .1f, .2f);

    }

    // Update is called once per frame
    void Update() {

        if (DirR == true)
        {
            transform.Rotate(0, Time.deltaTime * wiggleSpeed, 0);
        }
        if (DirL == true)
        {
            transform.Rotate(0, -Time.deltaTime * wiggleSpeed, 0);
        }

        if (transform.rotation.y > 0.2f)
        {
            transform.rotation = originalRotationValue;
        }
        if (transform.rotation.y < -0.2f)
        {
            transform.rotation = originalRotationValue;
        }
    }

    void ChangeDirection()
    {
        // Each flip only fires from its matching state, so the two repeating calls take turns
        // instead of cancelling each other.
        if (DirR == true && DirL == false)
        {
            DirL = true;
            DirR = false;
        }
    }

    void ChangeDirectionAgain()
    {
        if (DirL == true && DirR == false)
        {
            DirR = true;
            DirL = false;
        }
    }
}
