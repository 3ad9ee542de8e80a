/*
 * Flies this intro camera toward a point 20 units above the car at 0.5 units per frame, with
 * controls hidden. Once it stops moving, it waits 50 frames, shows the buttons and main camera,
 * and destroys itself.
 */
using UnityEngine;

public class startcam : MonoBehaviour {

	public GameObject buttons;
	public GameObject maincam;
	public Transform car;
	Vector3 p1 ;
	Vector3 p2;
	int i;
	bool stop;
	// Use this for initialization
	void Start () {

		buttons.SetActive (false);
		maincam.SetActive (false);
	
	}
	
	// Update is called once per frame
	void Update () {
		
		p2=p1;

		transform.position=Vector3.MoveTowards(transform.position,car.transform.position+new Vector3(0,20,0),.5f);

		p1=transform.position;

		// Equal positions on two frames mean MoveTowards has reached the target.
		if(p1 == p2)
		{
			stop=true;
		}
		// stop is never cleared, so the countdown continues.
		if (stop) {
		
			i ++;

			if(i==50)
			{
				buttons.SetActive(true);
				maincam.SetActive(true);
				Destroy(gameObject);
			}
			
		}
	}
}
