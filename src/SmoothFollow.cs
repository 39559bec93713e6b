using UnityEngine;
 
public class SmoothFollow : MonoBehaviour {
 
	// The target we are following
	public Transform target;
	// The distance in the x-z plane to the target
	public float distance = 3.0f;
	// the height we want the camera to be above the target
	public float height = 3.0f;
	public float damping = 5.0f;
	
	public bool smoothRotation = true;
	public float rotationDamping = 10.0f;
 
	void FixedUpdate () {
 
		// TransformPoint applies the offset in the target's local space, so the camera stays
		// behind and above the target as it turns.
		Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
		// Moves a fixed fraction of the remaining gap each step. With damping 5 and a 0.02 s step,
		// that is 10% per step, so the camera eases in and never snaps.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);
 
		// Always look at the target
		if (smoothRotation) {
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt (target, target.up);
	}
}
