using UnityEngine;
using System.Timers;

public class Exampleclass3 : MonoBehaviour {
    private Ray ray;
    RaycastHit hit;
	// Update is called once per frame
	void Update () {
        // Subtracting (0, -1, 0) raises the origin by one unit. The ray then reaches 2 units
        // ahead.
        if (Physics.Raycast(transform.position - new Vector3(0.0f, -1.0f, 0.0f), transform.forward, out hit, 2.0f))
        {
            if (hit.collider.tag == "bond")
            {

                // Hitting a "bond" collider moves the object 150 units along x.
                transform.position = new Vector3(transform.position.x + 150.0f, transform.position.y, transform.position.z);
            }

            Debug.DrawLine(transform.position - new Vector3(0.0f, -1.0f, 0.0f), hit.point, Color.red);
        }
    }
    void OnAnimatorMove()
    {
        Animator animator = GetComponent<Animator>();
        if (animator)
        {
            Vector3 newPosition = transform.localPosition;
            // This frame's step is added to x. For example, a speed of 2 at 60 fps moves x about
            // 0.167 a frame.
            newPosition.x += animator.GetFloat("speed") * Time.deltaTime * 5.0f;
            transform.localPosition = newPosition;
        }
    }

}
