/*
 * Drives a four-wheeled car from the keyboard. Up and down arrows put forward or reverse torque on
 * the rear wheels while held, space brakes them with 80, and the Horizontal axis turns the front
 * wheels by up to 10 degrees. Each frame the four wheel meshes spin to match their colliders' rpm.
 */
using UnityEngine;

public class move1 : MonoBehaviour {
	public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	
	public  Transform wheelReL;
	public Transform wheelReR;
	public Transform wheelFrL;
	public Transform wheelFrR;
    public Vector3 centerofmass;
	public float maxTorque = 10F;
	// Use this for initialization
	void Start () {
		// The Rigidbody's centre of mass is replaced by the inspector value, in the body's local
		// space.
		GetComponent<Rigidbody> ().centerOfMass = centerofmass;
	}
	
	// Update is called once per frame
	void Update () {
		// rpm / 60 * 360 is degrees per second, scaled by the frame time: 120 rpm is 720 degrees
		// per second, or 14.4 degrees in a 0.02 second frame.
		wheelFrL.Rotate (wheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		wheelFrR.Rotate (wheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		wheelReL.Rotate (wheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		wheelReR.Rotate (wheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);

        wheelFrL.localEulerAngles = new Vector3(wheelFrL.localEulerAngles.x, wheelFL.steerAngle - wheelFrL.localEulerAngles.z, wheelFrL.localEulerAngles.z);
        wheelFrR.localEulerAngles = new Vector3(wheelFrR.localEulerAngles.x, wheelFR.steerAngle - wheelFrR.localEulerAngles.z, wheelFrR.localEulerAngles.z);
        // Torque is set once on key press and cleared on release rather than every frame; pressing
        // either direction also lets off the brakes.
        if (Input.GetKeyDown("up"))
        {
            wheelRR.motorTorque = maxTorque * 1.0f;
            wheelRL.motorTorque = maxTorque * 1.0f;

            wheelRL.brakeTorque = 0;
            wheelRR.brakeTorque = 0;
        }
        if (Input.GetKeyDown("down"))
        {
            wheelRR.motorTorque = maxTorque * -1.0f;
            wheelRL.motorTorque = maxTorque * -1.0f;
            wheelRL.brakeTorque = 0;
            wheelRR.brakeTorque = 0;
        }
        if (Input.GetKeyUp("up"))
        {
            wheelRR.motorTorque = 0;
            wheelRL.motorTorque = 0;
            
        }
        if (Input.GetKeyUp("down"))
        {
            wheelRR.motorTorque = 0;
            wheelRL.motorTorque = 0;

        }
       
        // Brake torque is set every frame the key is held and released only when space comes up or
        // a drive key goes down.
        if (Input.GetKey( "space"))
        {
            print("space key was pressed");
            wheelRL.brakeTorque = 80;
            wheelRR.brakeTorque = 80;
           


        }
        if (Input.GetKeyUp("space"))
        {
            print("space ");
            wheelRL.brakeTorque = 0;
            wheelRR.brakeTorque = 0;

        }


        // The axis runs from -1 to 1, so the front wheels steer at most 10 degrees either way.
        wheelFL.steerAngle = 10 * Input.GetAxis("Horizontal");
        wheelFR.steerAngle = 10* Input.GetAxis("Horizontal");
    }
}
