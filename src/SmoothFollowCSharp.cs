using UnityEngine;

/// <summary>
/// Same chase behaviour as the other follow cameras, with the target picked from the saved vehicle
/// choice.
/// </summary>
public class SmoothFollowCSharp : MonoBehaviour
{

    public Transform target;
    public Transform[] vehicles;
    public GameObject truck1loads;
    public GameObject truck1loads1;
    public GameObject truck2loads;
    public GameObject truck2loads2;
    public float distance = 6.0f;
    public float height = 1.5f;
    public float heightDamping = 2.0f;
    /// <summary>
    /// With damping 3 at 60 fps, about 5% of the remaining yaw gap closes each frame; height uses
    /// heightDamping the same way.
    /// </summary>
    public float rotationDamping = 3.0f;

    [AddComponentMenu("Camera-Control/Smooth Follow")]
    void Start()
    {
        // "Vehicle" is 1-based. A missing key reads 0 and gives index -1, which throws.
        target = vehicles[PlayerPrefs.GetInt("Vehicle") - 1];    
    }


    // Update is called once per frame
    void Update()
    {

        // if the target is not there then don't do anything
        if (!target)
            return;

        // finding out required angle and distance
        float wantedRotationAngle =
                target.eulerAngles.y;
        // Only yaw is taken from the target, so the camera stays level when the vehicle tilts.
        float wantedHeight =
                target.position.y + height;

        // updating current angle
        float currentRotationAngle =
                transform.eulerAngles.y;

        // updating current height
        float currentHeight =
                       transform.position.y;

        // Damping some angle
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle,
                                    wantedRotationAngle,
                                    rotationDamping * Time.deltaTime);

        // Damping some height
        currentHeight = Mathf.Lerp(currentHeight,
                                                    wantedHeight,
                                                  heightDamping * Time.deltaTime);

        // Converting the angle into a rotation called Quaternion
        Quaternion currentRotation = Quaternion.Euler(0,
                                              currentRotationAngle, 0);

        // Setting up our camera position by ourselves
        transform.position = target.position;

        // Then substract with rotation using distance units
        transform.position -= currentRotation * Vector3.forward * distance;

        // Then define our height
        transform.position =
              new Vector3(transform.position.x,
                          currentHeight,
                          transform.position.z);

        // Focusing the camera always in all angles
        transform.LookAt(target);
    }
}
