/*
 * Attaches the trailer to the hook. MakeConnection makes the rigidbody kinematic and records the
 * start position; each physics step then slides it toward the moving hook until timer reaches 1,
 * when it snaps there and becomes the hook's child. The kinematic flag is reported to MainGUI as
 * the connected state.
 */
using UnityEngine;

public class Guide : MonoBehaviour {
	public float connectSpeed;
	Vector3 startPosition;
	Vector3 hookPosition;
	float timer;
	bool connection;
	GameObject hookObj;
	MainGUI gui;

	void Start () {
		gui = GameObject.FindGameObjectWithTag("JGUI").GetComponent<MainGUI>();
	}
	
	void Update () {
		gui.TrailerConnected(gameObject.rigidbody.isKinematic);
	}

	void FixedUpdate() {
		ConnectTrailer();
	}
	public void MakeConnection() {
		rigidbody.isKinematic = true;
		startPosition = transform.position;
		hookObj = GameObject.FindGameObjectWithTag("hook");
		hookPosition = hookObj.transform.position;
		connection = true;
	}

	public void DisconnectTrailer() {
		gameObject.transform.parent = null;
		rigidbody.isKinematic = false;
	}

	public void ConnectTrailer() {
		if (connection) {
			if (timer < 1) {
				// With connectSpeed 2, timer reaches 1 after about half a second.
				timer += connectSpeed * Time.deltaTime;
				hookPosition = hookObj.transform.position;
				transform.position = Vector3.Lerp(startPosition, hookPosition, timer);
			} else {
				transform.position = hookPosition;
				connection = false;
				timer = 0;
				gameObject.transform.parent = hookObj.transform;
			}
		}
	}
}
