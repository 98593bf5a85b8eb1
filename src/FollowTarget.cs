using UnityEngine;

public class FollowTarget : MonoBehaviour
{
    public Transform target;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged EndPoint at start; with none, reading .transform throws.
        target = GameObject.FindGameObjectWithTag("EndPoint").transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);
    }
}
