/*
 * Touch or click version of the arm swing, polled through the "Fire1" button instead of collider
 * mouse events. Pressing starts the drag tilt; releasing records the start rotation, starts a
 * timer and swings at a speed set by the drag. HandScript flags hits on this component and calls
 * BackToOriginal, which undoes the tilt and the swing. Start also applies the saved "Sound"
 * setting as the global listener volume.
 */
using UnityEngine;
using System.Diagnostics;

public class ControllerTouch : MonoBehaviour {


    float _sensitivity;
    public Vector3 _mouseReference;
    public Vector3 _mouseOffset;
    public Vector3 _rotation;
    public bool _isRotating;
    public bool SwingForward;
    public bool IsAHit;
    public GameObject Hand;
    public float SwingSpeed;
    Vector3 ArmOrgPosVec;
    Quaternion ArmOrgPos;
    public float SwingStrength;
    public AudioClip SwingSound1;
    public AudioClip SwingSound2;
    public AudioClip SwingSound3;
    AudioSource source;

    Vector3 DownClickPos;
    Vector3 UpClickPos;
    Vector3 DifferenceDownUp;

    Vector3 UpPos;
    Quaternion UpRot;

    public Stopwatch timer1;
    public float TimeElapsed;



    bool target;

    void Start()
    {
        _isRotating = false;
        SwingForward = false;
        _sensitivity = 0.4f;
        _rotation = Vector3.zero;
        ArmOrgPos = transform.rotation;
        Hand.GetComponent<BoxCollider>().enabled = false;
        source = GetComponent<AudioSource>();
        target = false;

        Time.timeScale = 1;

        source = GetComponent<AudioSource>();
        // "Sound" holds 0 or 1, so this fully mutes or unmutes everything. PlayerPrefs.GetInt
        // returns 0 for a missing key, so a fresh install starts silent here.
        AudioListener.volume = PlayerPrefs.GetInt("Sound");
    }

    void Update()
    {

       
        // The press is handled before the drag block, so on the press frame _mouseReference equals
        // the mouse position and the offset is zero.
        if (Input.GetButtonDown("Fire1"))
        {
           
            _isRotating = true;


            // rotating flag
            _mouseReference = Input.mousePosition;

            DownClickPos = Input.mousePosition;
        }
        if (Input.GetButtonUp("Fire1"))
        {

            UpRot = transform.rotation;

            timer1 = new Stopwatch();
            timer1.Start();

            _isRotating = false;
            SwingForward = true;
            UpClickPos = Input.mousePosition;

            DifferenceDownUp = DownClickPos - UpClickPos;

            SwingSpeed = (DifferenceDownUp.y) * 0.7f;

            int whichSound = Random.Range(0, 3);

            // Weak swings stay silent. A 172 px downward drag gives 120.4 and plays a clip, while
            // 170 px gives 119 and does not.
            if (SwingSpeed > 120)
            {
                if (whichSound == 0)
                {
                    source.PlayOneShot(SwingSound1, 1f);
                }
                if (whichSound == 1)
                {
                    source.PlayOneShot(SwingSound2, 1f);
                }
                if (whichSound == 2)
                {
                    source.PlayOneShot(SwingSound3, 1f);
                }
            }


        }

        
        

        if (_isRotating)
        {
            // offset
            _mouseOffset = (Input.mousePosition - _mouseReference);

            // apply rotation
            _rotation.y = _mouseOffset.x * _sensitivity;
            _rotation.x = -_mouseOffset.y * _sensitivity;


            // A downward drag shrinks the x angle by a quarter of 0.4 per pixel. For example, 20
            // px gives 8, which becomes 2 degrees.
            if (_rotation.x > 0)
            {
                transform.eulerAngles -= (_rotation / 4);
            }


            // rotate
            _mouseReference = Input.mousePosition;

        }

        if (SwingForward)
        {
            transform.Rotate((SwingSpeed) * Time.deltaTime, 0, 0);
            Hand.GetComponent<BoxCollider>().enabled = true;
        }

        if (IsAHit == true)
        {
            timer1.Stop();
            TimeElapsed = timer1.ElapsedMilliseconds / 1000f;


            // Rotates back toward the start at 1.1 times the swing rate, and stops the forward
            // swing and hit collider in the same frame.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, (target == true ? UpRot : ArmOrgPos), ((SwingSpeed) * Time.deltaTime) * 1.1f);
            SwingForward = false;
            Hand.GetComponent<BoxCollider>().enabled = false;
        }

    }



    public void BackToOriginal()
    {
        transform.rotation = ArmOrgPos;
        IsAHit = false;
        Hand.GetComponent<BoxCollider>().enabled = false;
    }

}
