using UnityEngine;

public class Wheel : MonoBehaviour {
	public WheelCollider wCollider;
	private float wheelRotation;
	
	
	// Use this for initialization
	void Awake () {
		wheelRotation = 0;
	}
	
	// Update is called once per frame
	void Update () {
		//raycast down to see if wheel collider has hit something.
		RaycastHit wheelHit = new RaycastHit();
		Vector3 wheelPos = new Vector3();		
		// The ray reaches radius plus suspension travel, so a hit means the wheel is touching
		// ground within its suspension range.
		if(Physics.Raycast(wCollider.transform.position, -wCollider.transform.up, out wheelHit, (wCollider.radius + wCollider.suspensionDistance))) {
			//move wheel to the Y pos where it has hit
			wheelPos = wheelHit.point + (wCollider.transform.up * wCollider.radius);
		}
		else {
			//if it hasn't, move the wheel to the standard bottom of the wheelcollider
			wheelPos = wCollider.transform.position - (wCollider.transform.up * wCollider.suspensionDistance);
		}
		
		transform.position = wheelPos;
		//set the rotation of the wheel.
		transform.rotation = wCollider.transform.rotation * Quaternion.Euler(wheelRotation, wCollider.steerAngle, 0);
		
		// rpm times 360 degrees over 60 seconds gives degrees per second, hence the factor 6. At
		// 100 rpm that is 600 degrees per second.
		wheelRotation += wCollider.rpm * 6 * Time.deltaTime;
	}
}
