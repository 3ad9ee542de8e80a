/*
 * When the Player enters this trigger, switches the passenger to its walk animation and to the
 * passenger camera. It hides the other cameras and the parking-in marker, shows the drop point,
 * and sets the passenger walking.
 */
using UnityEngine;

public class ontrigger : MonoBehaviour {

	public Animator anim;
	public RuntimeAnimatorController walk;
	public GameObject passngercam;
	public GameObject maincam1;
	public GameObject maincam2;
	public GameObject maincam3;

	public GameObject passnger;
	public GameObject parkingin;
	public GameObject droppassenger;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter (Collider other)
	{
			if (other.tag == "Player") {
			
				anim.runtimeAnimatorController = walk;
				passngercam.SetActive (true);
			parkingin.SetActive(false);
			maincam1.SetActive (false);
			maincam3.SetActive (false);
			droppassenger.SetActive(true);
			maincam2.SetActive(false);
			// Enabling ExampleClass starts the passenger steering toward the Player until it
			// touches it.
			passnger.GetComponent<ExampleClass> ().enabled = true;
			// Kinematic holds the vehicle still until ExampleClass clears it.
			other.GetComponent<Rigidbody> ().isKinematic = true;
		}
	}
}
