/*
 * After other updates each frame, eases the camera's rotation toward a point one unit above the
 * target.
 */
using UnityEngine;

public class CamScript : MonoBehaviour {

	public Transform target;

	void LateUpdate () {
		Vector3 relativePos = (target.position + Vector3.up) - transform.position;
		Quaternion rotation = Quaternion.LookRotation (relativePos);
	
		// Turns about 4 × deltaTime of the remaining angle each frame, which is roughly 7% at 60
		// fps.
		transform.rotation = Quaternion.Slerp (transform.rotation, rotation, 4f*Time.deltaTime);
	}
}
