/*
 * Flies this object forward at 35 units per second; when a ray reaching up to 10 units ahead hits
 * a collider named "c2hardel", it turns maincam1 on and c2 off.
 */
using UnityEngine;

public class cammove : MonoBehaviour {

    public GameObject maincam1;
    public GameObject c2;
    Ray ray;
    RaycastHit hit;
	void Start () {

	}
	
	// Update is called once per frame
	void Update ()
    {
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Debug.DrawRay(transform.position, forward, Color.red);
        transform.Translate(0, 0, 35 * Time.deltaTime);

        if (Physics.Raycast(transform.position, forward,out hit, 10)) { 
            if (hit.collider.name == "c2hardel")
            {
                maincam1.SetActive(true);
                c2.SetActive(false);
            }
        }
	}
}
