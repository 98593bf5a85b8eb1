/*
 * Drives this object forward along its own z axis with a two-state speed machine. State 0
 * accelerates toward speedLimit while turning toward the current waypoint. State 1 decays speed by
 * inertia until it reaches minSpeed, then switches back to state 0. Three forward rays switch to
 * state 1 on Hardle or Truck hits, and entering a signal trigger does the same while advancing the
 * waypoint index.
 */
using UnityEngine;

public class WayPointsCSharp : MonoBehaviour
{

	public float accel = 0.8f;
	public float inertia = 0.9f;
	public float speedLimit = 10.0f; 
	public float minSpeed = 1.0f;
	public float rotationDamping = 6.0f;
    public GameObject targetPoints;
	public Transform[] waypoints; 
	public bool smoothRotation = true;
	private float currentSpeed ;
	
	int functionState;
	Transform waypoint;
	int WPindexPointer = 0;
	RaycastHit hit;
	Ray myRay;

	// Use this for initialization
	void Start()
	{
        functionState = 0;

    }
	
	// Update is called once per frame
	void Update()
	{
        rayCastFunction();
		if(functionState == 0)
		{
			Accell();

        }
		if(functionState == 1)
		{
			
            Slow();

        }
		
		// The waypoint is picked after moving, so steering uses the previous frame's choice; on
		// the first frame it is still null and no turn happens.
		waypoint = waypoints[WPindexPointer];

	}
    public void loadTargets()
    {
        // targetPoints must have at least waypoints.Length children, which are taken in child
        // order.
        for (int i = 0; i < waypoints.Length; i++)
            waypoints[i] = targetPoints.gameObject.transform.GetChild(i);
    }
    void rayCastFunction()
    {
        Vector3 direction = transform.TransformDirection(Vector3.forward);
        // Ray origins are offset 0.6 along world x, not along the object's right, and lifted 0.5;
        // each ray reaches 8 units along local forward.
        Vector3 poseRight = new Vector3(transform.position.x + 0.6f, transform.position.y+0.5f, transform.position.z);
        Vector3 poseCenter = new Vector3(transform.position.x , transform.position.y+0.5f, transform.position.z);
        Vector3 poseLeft = new Vector3(transform.position.x - 0.6f, transform.position.y + 0.5f, transform.position.z);
        if (Physics.Raycast(poseRight, direction,out hit,8.0f))
        {
            Debug.DrawLine(poseRight,hit.point,Color.red);
            applyBrak(hit);
        }
        if (Physics.Raycast(poseCenter, direction,out hit,8.0f))
        {
            Debug.DrawLine(poseCenter, hit.point, Color.red);
            applyBrak(hit);
        }
        if (Physics.Raycast(poseLeft, direction,out hit,8.0f))
        {
            Debug.DrawLine(poseLeft, hit.point, Color.red);
            applyBrak(hit);
        }
    }
   void applyBrak(RaycastHit mhit)
   {
       if (mhit.collider.gameObject.tag == "Hardle")
       {
           functionState = 1;
       }
       if (mhit.collider.gameObject.tag == "Truck")
       {
           functionState = 1;
       }
   }

    void Accell()
	{
        // rotate towards the target
        if (waypoint && smoothRotation) {
		
			Quaternion rotation = Quaternion.LookRotation(waypoint.position - transform.position); 
			transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * rotationDamping);
		}
		// Speed grows by accel² each frame, 0.64 by default, and is clamped only after moving.
		// Starting from 0, the sixteenth frame moves at 10.24 before speed drops to 10.
		currentSpeed = currentSpeed + accel * accel; 
		transform.Translate(0, 0, Time.deltaTime * currentSpeed);

        if (currentSpeed >= speedLimit)
            currentSpeed = speedLimit;
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.GetComponent<Collider>().gameObject.tag == "signal")
        {
            functionState = 1;
            WPindexPointer++;
            if (WPindexPointer >= waypoints.Length)
                WPindexPointer = 0;

           
        }
    }
	void Slow()
	{
		currentSpeed = currentSpeed * inertia; 
		transform.Translate(0, 0, Time.deltaTime * currentSpeed);
		// From 10 with inertia 0.9, speed reaches about 0.98 on the 22nd step. It is then zeroed
		// and acceleration resumes, but a ray still hitting an obstacle sets state 1 again on the
		// next frame.
		if(currentSpeed <= minSpeed)
		{

            currentSpeed = 0.0f;
                functionState = 0;
        }
	}
	void Stop()
	{
		currentSpeed = currentSpeed * inertia; 
		transform.Translate(0, 0, Time.deltaTime * currentSpeed);
		if(currentSpeed <= minSpeed)
		{

            currentSpeed = 0.0f;
        }
	}
}
