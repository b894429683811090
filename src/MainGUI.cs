using UnityEngine;

public class MainGUI : MonoBehaviour {
	private float angle;
	private float velocity;
	private bool brake;
	private bool connected;
	private string message = "";
	private Car car;
	private Guide guide;

	void Start() {
		car = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
		GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
		if (trailer) {
			guide = trailer.GetComponent<Guide>();
		}
		// In the editor the car is driven by the keyboard, on a device by these controls.
		car.setTest(Application.isEditor);
	}

	void OnGUI() {
		// Steering wheel: 450 at the left end, -450 at the right end; Car steers by -0.1 times it.
		angle = GUI.HorizontalSlider(new Rect(20, 380, 360, 80), angle, 450, -450);
		// Throttle: full forward at the top, full reverse at the bottom.
		velocity = GUI.VerticalSlider(new Rect(700, 140, 80, 320), velocity, 1, -1);
		brake = GUI.RepeatButton(new Rect(540, 380, 140, 80), "Brake");
		if (guide && GUI.Button(new Rect(20, 20, 160, 60), connected ? "Disconnect" : "Connect")) {
			if (connected) {
				guide.DisconnectTrailer();
			} else {
				guide.MakeConnection();
			}
		}
		GUI.Label(new Rect(300, 20, 300, 60), string.Format("{0:0} km/h {1}", car.getSpeed(), message));
	}

	public float getAngle() {
		return angle;
	}

	public float getVelocity() {
		return velocity;
	}

	public bool getBrake() {
		return brake;
	}

	public void TrailerConnected(bool isConnected) {
		connected = isConnected;
	}

	public void Failed(string reason) {
		message = "Failed: " + reason;
	}

	public void Finish() {
		car.Clear();
		message = "Parked";
	}
}
