/*
 * Each frame reads the cross-platform joystick axes. While no action runs, the player turns toward
 * a camera-relative direction and the animator's Speed is fed; the actual displacement comes from
 * root motion in OnAnimatorMove. ObjectToHand hands the player tools, and StartAction and
 * StopAction bracket tasks, during which the player copies Car's rotation.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class PlayerMovement : MonoBehaviour
{
    public float moveSpeed;
    public float turnSpeed;
    [HideInInspector]
    public bool inAction;
    public int hasObject;
    public GameObject[] objects;
    public Transform Car;
    public ParticleSystem spray, oil;
    Transform cam;
    CNJoystick cnControl;
    Vector3 moveVector;
    Rigidbody playerRigid;
    Animator anim;
    float h, v;
    void Awake()
    {
        // hasObject starts at 8 and is compared against the level's animation type when a task
        // trigger is entered.
        hasObject = 8;
        anim = GetComponent<Animator>();
        playerRigid = GetComponent<Rigidbody>();
        cnControl = FindObjectOfType<CNJoystick>();
    }
    void Start()
    {
        cam = Camera.main.transform;

    }
    void Update()
    {
        h = CrossPlatformInputManager.GetAxis("Horizontal");
        v = CrossPlatformInputManager.GetAxis("Vertical");
        if (inAction == false)
        {
            Move();
        }

    }

    void Move()
    {
        // Camera forward and right are flattened to the ground plane and normalized, so Speed is
        // either 0 or 1 and diagonal input is no faster.
        moveVector = v * cam.transform.forward + h * cam.transform.right;
        moveVector.y = 0;
        moveVector.Normalize();
        anim.SetFloat("Speed", moveVector.magnitude, 0.3f, Time.deltaTime);
        if (h != 0 || v != 0)
        {
            Rotate(moveVector);

        }

    }
    void OnAnimatorMove()
    {
        playerRigid.transform.position += anim.deltaPosition;
        if (inAction == true)
        {
            transform.rotation = Car.transform.rotation;
        }

    }
    void Rotate(Vector3 move)
    {
        Quaternion moveRotation = Quaternion.LookRotation(move);
        playerRigid.rotation = Quaternion.Slerp(playerRigid.rotation, moveRotation, turnSpeed * Time.deltaTime);
    }
    /// <summary>
    /// id must index objects; every other object is hidden and both particle effects stop.
    /// </summary>
    public void ObjectToHand(int id)
    {
        DisableObjects();
        objects[id].SetActive(true);
        spray.Stop();
        oil.Stop();
    }
    void DisableObjects()
    {
        foreach (GameObject obj in objects)
        {
            obj.SetActive(false);
        }
    }
    public void StartAction()
    {
        inAction = true;
    }
    public void StopAction()
    {
        inAction = false;
        anim.SetBool("OnTask", false);
    }
}
