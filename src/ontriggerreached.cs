/*
 * On the Player entering this trigger, switches to the passenger camera and sends the passenger
 * walking forward. It then holds the vehicle kinematic and asks GAMEStates to start the delayed
 * level-complete sequence.
 */
using UnityEngine;

public class ontriggerreached : MonoBehaviour {

	public GAMEStates states;
	public GameObject passngercam;
	public GameObject maincam1;
	public GameObject maincam2;
	public GameObject maincam3;

	public GameObject passnger;
	public GameObject parkingreached;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player") {


			passngercam.SetActive (true);
			parkingreached.SetActive(false);
			maincam1.SetActive (false);
			maincam3.SetActive(false);
			print("sjsjsj");
			maincam2.SetActive(false);
			
			passnger.SetActive(true);
			// ExampleClass1 only walks straight ahead and has no end condition.
			passnger.GetComponent<ExampleClass1> ().enabled = true;
			other.GetComponent<Rigidbody> ().isKinematic = true;
			// isfinish does nothing if a fail or finish is already counting.
			states.isfinish();
		}
	}
}
