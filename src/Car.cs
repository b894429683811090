/*
 * Drives the front wheel colliders from MainGUI brake, velocity and angle values, or from keyboard
 * input after setTest(true). Crashed, LostObject or Clear set isFinished, which holds the front
 * wheels braked with no motor torque, and nothing here resets it. Update converts body speed to
 * km/h for getSpeed and the engine pitch.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	public WheelCollider frontRight;
	public WheelCollider frontLeft;
	public WheelCollider backRight;
	public WheelCollider backLeft;

	private float maxAngle;
	private float maxTorque;
	private int brakeTorque;
	private float wheelAngle;
	private float turnSpeed;
	private float friction;
	private bool isFinished;
	private bool _isTest;

	private float wheelRPM;
	private float wheelRadius;
	private float wheelSpeed;
	private float rigidbodySpeed;

	private MainGUI gui;

	void Start() {
		rigidbody.centerOfMass = new Vector3(0.0f, -0.05f, 0.0f);
		gui = GameObject.FindGameObjectWithTag("JGUI").GetComponent<MainGUI>();

		maxTorque = 35000.0f;
		brakeTorque = 1000;
		friction = 0.0f;
	}

	void FixedUpdate () {
		bool brake = gui.getBrake();
		if (_isTest) {
			brake = Input.GetKey(KeyCode.Space);
		}

		// A finished run takes this branch every step, so the else branch only sees isFinished
		// false.
		if (brake == true || isFinished == true) {
			frontLeft.brakeTorque = brakeTorque;
			frontRight.brakeTorque = brakeTorque;
			frontLeft.motorTorque = 0;
			frontRight.motorTorque = 0;
		} else {
			frontRight.brakeTorque = 0;
			frontLeft.brakeTorque = 0;
			if (isFinished == false) {
				float vel = gui.getVelocity();
				if (_isTest) {
					vel = Input.GetAxis("Vertical");
				}
				// Torque is scaled by the step length, e.g. vel 0.5 at a 0.02 s step gives 35000 *
				// 0.5 * 0.02 = 350.
				frontRight.motorTorque = maxTorque * vel * Time.deltaTime;
				frontLeft.motorTorque = maxTorque * vel * Time.deltaTime;
			} else {
				frontLeft.motorTorque = 0;
				frontRight.motorTorque = 0;
			}
		}

		// The GUI angle is scaled by -0.1, which also flips its sign; test mode maps the -1..1
		// horizontal axis to -45..45 degrees.
		float angle = gui.getAngle() * -0.1f;
		if (_isTest) {
			angle = Input.GetAxis("Horizontal");
			angle *= 45.0f;
		}
		WheelHit hit;
		backRight.GetGroundHit(out hit);
		friction = hit.forwardSlip;
		frontRight.steerAngle = angle;
		frontLeft.steerAngle = angle;
	}

	void Update() {
		// Multiplying m/s by 3.6 gives km/h, so pitch runs from 0.4 at rest to 1.4 at 100 km/h.
		rigidbodySpeed = rigidbody.velocity.magnitude * 3.6f;
		audio.pitch = (rigidbodySpeed / 100.0f) + 0.4f;
 	}

	void OnCollisionEnter(Collision col) {
		string tag = col.gameObject.tag;
		if (tag == "cone" || tag == "baricade" || tag == "crate" || tag == "fence"
		    || tag == "pole" || tag == "wall" || tag == "block" || tag == "pipe") {
			Crashed();
		}
	}

	public void Crashed() {
		isFinished = true;
		gui.Failed("crash");
	}

	public void LostObject() {
		isFinished = true;
		gui.Failed("cargo");
	}

	public void Clear() {
		isFinished = true;
	}

	public float getSpeed() {
		return rigidbodySpeed;
	}

	public void setTest(bool isTest) {
		_isTest = isTest;
	}
}
