using UnityEngine;

public class Target : MonoBehaviour {
    public Transform target;
    // Use this for initialization
    void Start () {
        // Needs an object tagged EndPosition in the scene when this starts.
        target = GameObject.FindGameObjectWithTag("EndPosition").transform;
	}
	
	// Update is called once per frame
	void Update () {
        transform.LookAt(target);
	}
}
