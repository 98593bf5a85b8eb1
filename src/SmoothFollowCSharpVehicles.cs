using UnityEngine;

/// <summary>
/// Chase camera for vehicles whose target can be switched at runtime by a 1-based index.
/// </summary>
public class SmoothFollowCSharpVehicles : MonoBehaviour
{

    public Transform target;
    public Transform[] cameraTaget;
    public float distance = 6.0f;
    public float height = 1.5f;
    public float heightDamping = 2.0f;
    /// <summary>
    /// The fraction closed per frame is damping * deltaTime. At 3 and 60 fps that is about 5% of
    /// the yaw gap.
    /// </summary>
    public float rotationDamping = 3.0f;

    [AddComponentMenu("Camera-Control/Smooth Follow")]
    void Start()
    {
        // Starts on cameraTaget[0].
        SwitchCameraTarget(1);
    }


    /// <summary>
    /// LateUpdate runs after every Update, so the target has already moved this frame and the
    /// camera does not trail by a frame.
    /// </summary>
    void LateUpdate()
    {

        // if the target is not there then don't do anything
        if (!target)
            return;

        // finding out required angle and distance
        float wantedRotationAngle =
                target.eulerAngles.y;
        // Target yaw and height are followed; pitch and roll are not.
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
    /// 1-based: 1 selects cameraTaget[0]; 0 or a value past the end throws.
    /// </summary>
    public void SwitchCameraTarget(int id)
    {
        target = cameraTaget[id - 1];
    }
}
