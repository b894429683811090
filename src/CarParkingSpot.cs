/*
 * Each frame, counts carsensor objects whose positions lie inside this collider's bounds; with
 * four or more inside and the car below 0.5 km/h, it calls MainGUI.Finish, again on every such
 * frame.
 */
using UnityEngine;

public class CarParkingSpot : MonoBehaviour {
	private bool parked = false;
	private MainGUI gui;

	void Start() {
		gui = GameObject.FindGameObjectWithTag("JGUI").GetComponent<MainGUI>();
	}

	void Update() {
		int count = 0;
		GameObject _car = GameObject.FindGameObjectWithTag("car");
		if (_car) {
			Bounds colBounds = gameObject.collider.bounds;
			GameObject[] sensors = GameObject.FindGameObjectsWithTag("carsensor");
			foreach (GameObject sens in sensors) {
				if (colBounds.Contains(sens.transform.position)) {
					count++;
				}
			}
			if (count >= 4) {
				if (_car.rigidbody.velocity.magnitude * 3.6f < 0.5f) {
					gui.Finish();
				}
			}
		}
	}
}
