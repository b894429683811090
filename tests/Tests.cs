/*
 * Each test loads a level through Play, which sets the editor flag first, feeds commands to the
 * example and joins what they print. It then checks the report text, or transforms found by tag.
 * Later commands in a test go straight to Level.Do and build on the same scene. Positions are
 * compared within 0.01 rather than exactly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job, through the example's levels and commands. The scene is static, so they stay in one class.
public class Jobs {
	static string Play(bool trailerLevel, bool editor, params string[] lines) {
		Application.isEditor = editor;
		Level.Load(trailerLevel);
		return string.Concat(lines.Select(Level.Do));
	}

	static Transform Tagged(string tag) => GameObject.FindGameObjectWithTag(tag).transform;
	static bool Near(Vector3 a, Vector3 b) => (a - b).magnitude < 0.01f;

	[Fact]
	public void DrivingWithTheControls() {
		// "touch 700 140" is the top of the throttle, full forward. "touch 380 420" is the right
		// end of the steering slider, -450, which steers 45. The throttle keeps its value once the
		// pointer leaves it, and "touch 610 420" lies in the Brake button.
		Assert.Contains("steer 45/45 motor 700/700 brake 0/0", Play(false, false, "touch 700 140", "run 2", "touch 380 420", "run 2"));
		Assert.Contains("motor 0/0 brake 1000/1000", Play(false, false, "touch 700 140", "run 2", "touch 610 420", "run 2"));
	}

	[Fact]
	public void DrivingWithTheKeyboardInTheEditor() {
		Assert.Contains("steer -45/-45 motor 350/350 brake 0/0", Play(false, true, "key Vertical 0.5", "key Horizontal -1", "run 2"));
		Assert.Contains("motor 0/0 brake 1000/1000", Level.Do("key Space 1") + Level.Do("run 1"));
	}

	[Fact]
	public void SpeedAndEngineSound() {
		string shown = Play(false, false, "place car 0 0 0 50", "run 1");
		Assert.Contains("50 km/h", shown);
		Assert.Contains("pitch 0.9", shown);
	}

	[Fact]
	public void CarCrashes() {
		// The first tag hit is not a crash. The second is, and after it the car is held braked.
		Assert.DoesNotContain("Failed", Play(false, false, "touch 700 140", "hit car garadge", "run 2"));
		string shown = Level.Do("hit car baricade") + Level.Do("run 2");
		Assert.Contains("Failed: crash", shown);
		Assert.Contains("motor 0/0 brake 1000/1000", shown);
	}

	[Fact]
	public void TrailerCrashes() {
		Assert.DoesNotContain("Failed", Play(true, false, "hit trailer crate", "run 1"));
		Assert.Contains("Failed: crash", Level.Do("hit trailer garadge") + Level.Do("run 1"));
	}

	[Fact]
	public void CargoIsLost() {
		Assert.DoesNotContain("Failed", Play(true, false, "hit crate trailer", "hit crate crate", "run 1"));
		Assert.Contains("Failed: cargo", Level.Do("hit crate ground") + Level.Do("run 1"));
	}

	[Fact]
	public void CarParksInItsSpot() {
		// Both places lie inside the spot's box around (0, 1, 10) and differ only in the speed, so
		// 1 km/h alone keeps the car from parking.
		Assert.DoesNotContain("Parked", Play(false, false, "place car 0 10 0 1", "run 2"));
		string shown = Level.Do("place car 0 10") + Level.Do("run 2");
		Assert.Contains("Parked", shown);
		Assert.Contains("brake 1000/1000", shown);
	}

	[Fact]
	public void TrailerParksInItsSpot() {
		Assert.Contains("Parked", Play(true, false, "place trailer -10 10", "run 1"));
	}

	[Fact]
	public void GarageTakesTheCarOrTheTrailer() {
		// The garage box is centred at (10, 1, 10). In the car level the car parks there; in the
		// trailer level only the trailer does.
		Assert.Contains("Parked", Play(false, false, "place car 10 10", "run 1"));
		Assert.DoesNotContain("Parked", Play(true, false, "place car 10 10", "run 1"));
		Assert.Contains("Parked", Play(true, false, "place trailer 10 10", "run 1"));
	}

	[Fact]
	public void HitchingAndUnhitching() {
		// "touch 100 50" lands in the Connect button, which is clicked in the first frame only.
		// After 13 frames the trailer has left z -5 but is not yet attached to the hook.
		Play(true, false, "touch 100 50", "run 13");
		Transform trailer = Tagged("trailer"), hook = Tagged("hook");
		Assert.Null(trailer.parent);
		Assert.InRange(trailer.position.z, -4.5f, -3f);
		Assert.Contains("Disconnect", Level.Do("run 15"));
		Assert.Same(hook, trailer.parent);
		Level.Do("place car 20 0 90");
		Assert.True(Near(trailer.position, hook.position));
		// A new touch is a new click, and the button, labelled Disconnect while the trailer is
		// attached, now reads Connect.
		Assert.Contains("| Connect |", Level.Do("release") + Level.Do("touch 100 50") + Level.Do("run 2"));
		Assert.Null(trailer.parent);
		Assert.False(trailer.rigidbody.isKinematic);
	}

	[Fact]
	public void CameraFollowsTheCar() {
		// Turning the car 90 degrees should swing the camera's offset (0, 7.5, -7) to (-7, 7.5, 0)
		// within 60 frames, with its forward axis pointing at the car.
		Play(false, false, "place car 0 0 90", "run 60");
		Vector3 toCar = Tagged("car").position - Level.camera.position;
		Assert.True(Near(Level.camera.position, new Vector3(-7, 7.5f, 0)));
		Assert.True(Near(Level.camera.rotation * new Vector3(0, 0, 1), toCar * (1 / toCar.magnitude)));
	}

	[Fact]
	public void WheelMeshesFollowTheirColliders() {
		Assert.Contains("wheel (0.8, 0.4, 1.3)", Play(false, false, "run 1"));
		Level.wheel.gameObject.GetComponent<Wheel>().wCollider.rpm = 100;
		// Each frame shows the turn of the frames before it: half a second at 100 rpm is 300 degrees.
		Level.Do("run 26");
		// The 26 runs show 25 frames of turning, 25 × 0.02 s = 0.5 s, and 100 rpm is 600 degrees a
		// second.
		Vector3 forward = new Vector3(0, 0, 1);
		Assert.True(Near(Level.wheel.rotation * forward, Quaternion.Euler(300, 0, 0) * forward));
		Assert.Contains("wheel (60.8, 0.3, 1.3)", Level.Do("place car 60 0") + Level.Do("run 1"));
	}
}
