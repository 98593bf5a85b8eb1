using UnityEngine;

/// <summary>
/// Chase camera that damps yaw and height toward the target, keeps a fixed horizontal distance
/// behind it, then looks at it.
/// </summary>
public class SmoothFollowArrow : MonoBehaviour
{

    public Transform target;
    public GameObject[] cameraTargets;
    /// <summary>
    /// distance is horizontal behind the target; height is added to the target's y.
    /// </summary>
    public float distance = 6.0f;
    public float height = 1.5f;
    public GameObject CameraTarget;
    public float heightDamping = 2.0f;
    /// <summary>
    /// Per frame, rotationDamping * deltaTime of the remaining gap closes. At 3 and 60 fps that is
    /// about 5%.
    /// </summary>
    public float rotationDamping = 3.0f;
    int cameraPosition = 2;

    [AddComponentMenu("Camera-Control/Smooth Follow")]
    void Start()
    {
        // Begins on the first entry of cameraTargets.
        SwitchTarget(1);

    }


    // Update is called once per frame
    void LateUpdate()
    {

        // if the target is not there then don't do anything
        if (!target)
            return;

        // finding out required angle and distance
        float wantedRotationAngle =
                target.eulerAngles.y;
        // Only the target's yaw is followed, so the camera ignores target pitch and roll.
        // LerpAngle turns the short way across 0/360.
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
    /// <summary>
    /// id is 1-based, so 1 maps to cameraTargets[0]; 0 or a value above the array length throws.
    /// </summary>
    public void SwitchTarget(int id)
    {
        CameraTarget = cameraTargets[id - 1];
        target = cameraTargets[id - 1].transform;
    }
}
