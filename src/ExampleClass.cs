/*
 * Steers this object to face the object tagged Player and moves it forward each frame. When it
 * touches the Player, it switches to main camera 1 and turns off the others. It then shows the
 * passenger and reached-point objects, lets physics move the player again, and removes itself.
 */
using UnityEngine;

public class ExampleClass : MonoBehaviour {

	public GameObject passengercam;
	public GameObject maincam2;
	public GameObject maincam1;
	public GameObject maincam3;

	public GameObject pass1;
	public GameObject player;
	public GameObject reachedpoint;

	private Transform myTransform;

	public Transform target;

	void Start() 
	{
		myTransform = transform;
		target = GameObject.FindWithTag ("Player").transform;
	}
	
	void Update() 
	{
		// The slerp factor 2 * deltaTime turns the object a fraction of the remaining angle each
		// frame. At 60 fps that is about 0.033, so roughly 3% of the gap closes per frame.
		myTransform.rotation = Quaternion.Slerp(myTransform.rotation, 
		                                        Quaternion.LookRotation(target.position - myTransform.position), 
		                                        2 * Time.deltaTime);
		
		//make the passenger move(translate) 2 Meters per second in the forward (z local) direction..
		myTransform.position += myTransform.forward * 2 * Time.deltaTime;
	}

	void OnTriggerEnter (Collider hit)
	{
		if (hit.gameObject.tag == "Player") 
		{
			print ("player");
			maincam2.SetActive(false);
			maincam1.SetActive(true);
			maincam3.SetActive(false);

			passengercam.SetActive (false);
			pass1.SetActive (true);
			reachedpoint.SetActive(true);
			// ontrigger sets this rigidbody to kinematic when the passenger starts walking;
			// clearing it here lets the vehicle move again.
			player.GetComponent<Rigidbody>().isKinematic = false;

			// Destroying the whole object ensures this handover runs once.
			Destroy (gameObject);
		}
	}
}
