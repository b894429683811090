/*
 * Lowers the cargo's centre of mass and reports lost cargo when it hits anything not tagged
 * trailer or crate.
 */
using UnityEngine;

public class Cargo : MonoBehaviour {
	Car car;

	void Awake() {
		gameObject.rigidbody.centerOfMass = new Vector3(0.0f, -0.35f, 0.0f);
		car = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
	}

	void OnCollisionEnter(Collision col) {
		string tag = col.gameObject.tag;
		if (tag != "trailer" && tag != "crate") {
			car.LostObject();
		}
	}
}
