// The example does Unity's part for the game's scripts: it builds a level in code, runs the frame
// loop and takes from standard input what the player and the physics would supply.
using UnityEngine;

// The editor flag reaches the car through MainGUI's Start, which picks keyboard axes in the editor
// and the on-screen controls otherwise.
Application.isEditor = args.Contains("editor");
Level.Load(args.Contains("trailer"));
// Each input line is one command, and its result is written as it comes; a null result writes
// nothing. The loop ends when standard input does.
for (string line; (line = Console.ReadLine()) != null;) {
	Console.Write(Level.Do(line));
}

public static class Level {
	public static Transform camera, wheel;

	/// <summary>
	/// The tag doubles as the object's name. Position is set before the parent, and the parent
	/// setter keeps the world position, so x, y and z are world coordinates even for children.
	/// </summary>
	static GameObject Add(string tag, float x, float y, float z, Transform parent = null) {
		GameObject g = new GameObject(tag);
		g.tag = tag;
		g.transform.position = new Vector3(x, y, z);
		g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// An untagged object whose collider bounds are centred on it. The ground, Box(0, -0.5, 0, 100,
	/// 1, 100), spans y from -1 to 0, so its top is at y = 0.
	/// </summary>
	static GameObject Box(float x, float y, float z, float width, float height, float length) {
		GameObject g = Add(null, x, y, z);
		g.AddComponent<Collider>().bounds = new Bounds(new Vector3(x, y, z), new Vector3(width, height, length));
		return g;
	}

	/// <summary>
	/// The scene is copied first, so a handler that adds to the scene cannot break the loop;
	/// objects added during the pass miss this message.
	/// </summary>
	static void Send(string methodName) {
		foreach (GameObject g in GameObject.scene.ToArray()) {
			g.SendMessage(methodName);
		}
	}

	public static void Load(bool trailerLevel) {
		// Scene and input are static, so each load first drops the previous level and any held
		// pointer, click or keys.
		GameObject.scene.Clear();
		Input.values.Clear();
		Input.mouseHeld = Input.mouseDown = false;
		Add("JGUI", 0, 0, 0).AddComponent<MainGUI>();
		Box(0, -0.5f, 0, 100, 1, 100);
		GameObject car = Add("car", 0, 0.5f, 0);
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		Car script = car.AddComponent<Car>();
		WheelCollider[] colliders = new WheelCollider[4];
		// Front right, front left, back right, back left.
		for (int i = 0; i < 4; i++) {
			// i = 0..3 gives x 0.8, -0.8, 0.8, -0.8 and z 1.3, 1.3, -1.3, -1.3, in the order
			// above. Each sensor sits further out than its wheel, for example (0.9, 0.5, 1.95) for
			// the front right one.
			float x = i % 2 == 0 ? 0.8f : -0.8f, z = i < 2 ? 1.3f : -1.3f;
			colliders[i] = Add(null, x, 0.5f, z, car.transform).AddComponent<WheelCollider>();
			colliders[i].radius = 0.4f;
			colliders[i].suspensionDistance = 0.2f;
			Wheel mesh = Add(null, x, 0.5f, z, car.transform).AddComponent<Wheel>();
			mesh.wCollider = colliders[i];
			// The front right mesh is the one the run report prints as "wheel".
			if (i == 0) wheel = mesh.transform;
			Add("carsensor", x * 1.125f, 0.5f, z * 1.5f, car.transform);
		}
		script.frontRight = colliders[0];
		script.frontLeft = colliders[1];
		script.backRight = colliders[2];
		script.backLeft = colliders[3];
		Add("hook", 0, 0.5f, -2.5f, car.transform);
		CameraScript cam = Add(null, 0, 7.5f, -7).AddComponent<CameraScript>();
		cam.target = car.transform;
		camera = cam.transform;
		Box(10, 1, 10, 4, 2, 8).AddComponent<Garage>();
		if (!trailerLevel) {
			Box(0, 1, 10, 3, 2, 6).AddComponent<CarParkingSpot>();
		} else {
			GameObject trailer = Add("trailer", 0, 0.5f, -5);
			trailer.AddComponent<Rigidbody>();
			trailer.AddComponent<Trailer>();
			trailer.AddComponent<Guide>().connectSpeed = 2;
			for (int i = 0; i < 5; i++) {
				// The four corner sensors sit at x ±0.9 and z -3.5 or -6.5. The fifth, i = 4, sits
				// at the trailer's centre, (0, 0.5, -5).
				Add("sensor", i < 4 ? (i % 2 == 0 ? 0.9f : -0.9f) : 0, 0.5f, i < 4 ? (i < 2 ? -3.5f : -6.5f) : -5, trailer.transform);
			}
			GameObject crate = Add("crate", 0, 1.5f, -5, trailer.transform);
			crate.AddComponent<Rigidbody>();
			crate.AddComponent<Cargo>();
			Box(-10, 1, 10, 3, 2, 5).AddComponent<parkingspot>();
		}
		// All objects get Awake before any gets Start, so each Start can use what every Awake set
		// up.
		Send("Awake");
		Send("Start");
	}

	// One command line; returns what it prints, or null.
	public static string Do(string line) {
		// Words are split on single spaces, and F reads a missing number as 0, so "place car 0 10"
		// leaves the car still and facing +z.
		string[] w = line.Split(' ');
		float F(int i) => i < w.Length ? float.Parse(w[i]) : 0;
		switch (w[0]) {
		case "touch":
			// A touch is given in GUI coordinates, with the origin top left, and stored in screen
			// ones. For example, "touch 700 140" gives mouse y 480 - 140 = 340, which GUI turns
			// back into 140, the top of the throttle slider.
			Input.mousePosition = new Vector3(F(1), Screen.height - F(2), 0);
			// mouseDown is cleared after the first frame of the next run, so a Button registers
			// one click per touch.
			Input.mouseHeld = Input.mouseDown = true;
			break;
		case "release":
			Input.mouseHeld = false;
			break;
		case "key":
			// "key Name value" sets an axis. A key such as Space counts as pressed only at exactly
			// 1.
			Input.values[w[1]] = F(2);
			break;
		case "place":
			// Takes "place tag x z [heading] [km/h]". It keeps the height, turns the object about
			// y and sets the velocity along the heading in metres a second, so 50 km/h gives 13.9.
			// A tag with no object throws.
			Transform t = GameObject.FindGameObjectWithTag(w[1]).transform;
			t.position = new Vector3(F(2), t.position.y, F(3));
			t.rotation = Quaternion.Euler(0, F(4), 0);
			t.rigidbody.velocity = t.rotation * new Vector3(0, 0, F(5) / 3.6f);
			break;
		case "hit":
			// The second tag is found, or made as a new tagged object that stays in the scene.
			// Every component of the first object then gets OnCollisionEnter naming it.
			GameObject other = GameObject.FindGameObjectWithTag(w[2]) ?? new GameObject(w[2]) { tag = w[2] };
			GameObject.FindGameObjectWithTag(w[1]).SendMessage("OnCollisionEnter", new Collision { gameObject = other });
			break;
		case "run":
			// Each frame runs fixed update, then update, then the GUI pass. The GUI pass starts
			// from an empty list, so the report shows only the last frame's controls.
			for (int i = 0; i < F(1); i++) {
				Send("FixedUpdate");
				Send("Update");
				GUI.shown.Clear();
				Send("OnGUI");
				Input.mouseDown = false;
			}
			Car car = GameObject.FindGameObjectWithTag("car").GetComponent<Car>();
			// Values are shown as front left/front right.
			string W(Func<WheelCollider, float> f) => $"{f(car.frontLeft):0.##}/{f(car.frontRight):0.##}";
			GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
			// The report gives this frame's controls joined by " | ", the front wheels, the engine
			// pitch and the positions. The trailer part appears only when the level has a trailer.
			return string.Join(" | ", GUI.shown) + $"\nfront wheels: steer {W(c => c.steerAngle)} motor {W(c => c.motorTorque)}"
				+ $" brake {W(c => c.brakeTorque)}; pitch {car.audio.pitch:0.##}\ncamera {camera.position} wheel {wheel.position}"
				+ (trailer ? $" trailer {trailer.transform.position}" : "") + "\n";
		}
		// Every command other than run prints nothing.
		return null;
	}
}
