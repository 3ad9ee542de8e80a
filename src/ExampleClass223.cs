/*
 * Moves this object forward at 4 units per second and turns it around whenever a short forward ray
 * hits a collider named bond.
 */
using UnityEngine;

public class ExampleClass223 : MonoBehaviour {
	Ray ray;
	RaycastHit hit;
		void Update () {
			Vector3 forward = transform.TransformDirection (Vector3.forward);
			
			Debug.DrawRay (transform.position, forward, Color.red);
			transform.Translate (0, 0, 4 * Time.deltaTime); 

			Vector3 fwd = transform.TransformDirection (Vector3.forward);
			// Subtracting (0,-1,0) starts the ray one unit above the position; it reaches 3 units
			// ahead.
			if (Physics.Raycast (transform.position - new Vector3 (0, -1, 0), fwd, out hit, 3)) {
				if (hit.collider.name == "bond") {
					// Taking 180 from the yaw reverses the heading.
					transform.localEulerAngles = new Vector3
							(transform.localEulerAngles.x, transform.localEulerAngles.y - 180, transform.localEulerAngles.z);



				}

				Debug.DrawLine (transform.position - new Vector3 (0, -1, 0), hit.point, Color.red);
			}

		}

		
	
}
