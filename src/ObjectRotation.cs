/*
 * Spins its object each frame around whichever axes are enabled, and hides it once something
 * tagged Vehicle enters its trigger.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour {

    public float speed;
    public bool x;
    public bool y;
    public bool z;

    // Update is called once per frame
    void Update () {
        // Axes combine, and scaling by deltaTime makes speed a rate in degrees per second.
        if (x == true)
        {
            transform.Rotate (speed * Time.deltaTime, 0, 0);
        }
        if (y == true)
        {
            transform.Rotate(0, speed * Time.deltaTime, 0);
        }
        if (z == true)
        {
            transform.Rotate(0, 0, speed * Time.deltaTime);
        }
    }

    void OnTriggerEnter(Collider others)
    {
        if (others.transform.tag == "Vehicle")
        {
            gameObject.SetActive(false);
        }
    }
}
