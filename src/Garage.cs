/*
 * Detects a completed park inside this collider's bounds. If a trailer exists at Start, trailer
 * sensor objects are counted, otherwise car sensors. Enough sensors inside and speed below 0.5
 * km/h call MainGUI.Finish on each such frame.
 */
using UnityEngine;

public class Garage : MonoBehaviour {
	bool parkTrailer;
	MainGUI gui;

	void Start () {
		gui = GameObject.FindGameObjectWithTag("JGUI").GetComponent<MainGUI>();
		GameObject _trailer = GameObject.FindGameObjectWithTag ("trailer");
		// Mode is fixed at Start, so a trailer appearing later does not switch it.
		parkTrailer = _trailer ? true : false;
	}
	
	// Update is called once per frame
	void Update () {
		if (parkTrailer == false) {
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
					Vector3 vel = _car.rigidbody.velocity;
					if (vel.magnitude * 3.6f < 0.5f) {
						gui.Finish();
					}
				}
			}
		} else {
			int count = 0;
			GameObject _trailer = GameObject.FindGameObjectWithTag("trailer");
			if (_trailer) {
				Bounds colBounds = gameObject.collider.bounds;
				GameObject[] sensors = GameObject.FindGameObjectsWithTag("sensor");
				foreach (GameObject sens in sensors) {
					if (colBounds.Contains(sens.transform.position)) {
						count++;
					}
				}
				// Trailer mode needs five sensor objects inside, the car mode four.
				if (count >= 5) {
					if (_trailer.rigidbody.velocity.magnitude * 3.6f < 0.5f) {
						gui.Finish();
					}
				}
			}
		}
	}
}
