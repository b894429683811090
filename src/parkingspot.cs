using UnityEngine;

public class parkingspot : MonoBehaviour {
	private bool parked;
	private MainGUI  gui;
		
	// Use this for initialization
	void Start () {		
		gui = GameObject.FindGameObjectWithTag("JGUI").GetComponent<MainGUI>();
	}
	
	// Update is called once per frame
	void Update () {
		int cnt = 0;
		
		GameObject trailer = GameObject.FindGameObjectWithTag("trailer");
		
		if(trailer){
			Bounds myBounds = this.gameObject.collider.bounds;
				
			//find all trailer sensors
			GameObject[] points = GameObject.FindGameObjectsWithTag("sensor");
			foreach (GameObject point in points) {
				if(myBounds.Contains( point.transform.position)) {
					cnt++;
				}
			}
				
			// Five or more sensors must lie inside this spot's collider bounds.
			if (cnt >= 5) {
				//trailer inside box..
				// are we stationary
			
				if( (trailer.rigidbody.velocity.magnitude * 3.6f) < 0.5){
					gui.Finish();					
				}
			}
		}	
	}
}
