/*
 * Turns mouse drags on this object into an arm swing. A press starts tilting the arm with the
 * mouse, and the release launches a forward swing whose speed comes from how far the drag went.
 * Once another component sets IsAHit, the arm turns back toward its starting rotation with its
 * hand collider off, and BackToOriginal snaps it home. target is only ever false here, so the
 * return always aims at ArmOrgPos.
 */
using UnityEngine;
using System.Diagnostics;

public class ControllerScript : MonoBehaviour
{

    float _sensitivity;
    public Vector3 _mouseReference;
    public Vector3 _mouseOffset;
    public Vector3 _rotation;
    public bool _isRotating;
    public bool SwingForward;
    public bool IsAHit;
    public GameObject Hand;
    public float RotationMeasure;
    public float RotationMeasure2;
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
        

    }

    void Update()
    {
        RotationMeasure = transform.localRotation.x;
        RotationMeasure2 = transform.localRotation.y;

        if (_isRotating)
        {
            // offset
            _mouseOffset = (Input.mousePosition - _mouseReference);

            // apply rotation
            _rotation.y = _mouseOffset.x * _sensitivity;
            _rotation.x = -_mouseOffset.y * _sensitivity;


            // Only a downward drag tilts the arm. Moving the mouse down 10 px gives _rotation.x =
            // 4, which takes 1 degree off the x angle; the sideways part of the same frame is
            // subtracted at a quarter as well.
            if (_rotation.x > 0f)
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
            // timer1 is created on mouse release, so TimeElapsed measures seconds from the release
            // to the frame a hit is flagged.
            timer1.Stop();
            TimeElapsed = timer1.ElapsedMilliseconds / 1000f;

            // Turns back at 1.1 times the swing rate per second. This runs every frame while
            // IsAHit stays set.
            transform.rotation = Quaternion.RotateTowards(transform.rotation, (target == true ? UpRot : ArmOrgPos), ((SwingSpeed) * Time.deltaTime) * 1.1f);
            SwingForward = false;
            Hand.GetComponent<BoxCollider>().enabled = false;
        }

    }


    void OnMouseDown()
    {



        _isRotating = true;


        // rotating flag
        _mouseReference = Input.mousePosition;


        DownClickPos = Input.mousePosition;
        

    }
    void OnMouseUp()
    {

        UpRot = transform.rotation;

        timer1 = new Stopwatch();
        timer1.Start();

        _isRotating = false;
        SwingForward = true;
        UpClickPos = Input.mousePosition;

        DifferenceDownUp = DownClickPos - UpClickPos;

        // The drag's downward distance sets degrees per second. A press at y=500 released at y=200
        // gives 300 * 0.7 = 210, while an upward drag gives a negative speed.
        SwingSpeed = (DifferenceDownUp.y) * 0.7f;

        // The integer Random.Range excludes its upper bound, so this picks 0, 1 or 2, one per
        // clip.
        int whichSound = Random.Range(0, 3);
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

    public void BackToOriginal()
    {
        transform.rotation = ArmOrgPos;
        IsAHit = false;
        Hand.GetComponent<BoxCollider>().enabled = false;
    }

}
