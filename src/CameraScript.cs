/*
 * Each physics step the camera eases toward a point above and behind the target in the target's
 * local frame, then turns to face it.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour {

	public Transform target;
	public float distance = 7.0f;
	public float height = 7.0f;
	public float damping = 15.0f;
	public bool smoothRotation = false;
	public float rotationDamping = 10.0f;

	void FixedUpdate () {
		Vector3 wantedPosition = target.TransformPoint(0, height, -distance);
		// With damping 15 and a 0.02 s step, each call closes 30% of the remaining gap.
		transform.position = Vector3.Lerp(transform.position, wantedPosition, Time.deltaTime * damping);

		if (smoothRotation) {
			Quaternion wantedRotation = Quaternion.LookRotation(target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp(transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		}
		else transform.LookAt(target, target.up);
	}
}
