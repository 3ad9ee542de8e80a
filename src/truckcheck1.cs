/*
 * Drives a four-wheeled vehicle from on-screen sprite buttons. Each frame it spins and steers the
 * wheel meshes from their WheelColliders, raycasts each touch for the race and brake buttons, and
 * raycasts mouse clicks for the gear button. Only the rear wheels get motor and brake torque.
 * While Uiscript reports a pause, the rear wheels are braked with no drive.
 */
using UnityEngine;


public class truckcheck1 : MonoBehaviour

{

	public WheelCollider wheelFL;
	
	public WheelCollider wheelFR;
	
	public WheelCollider wheelRL;
	
	public WheelCollider wheelRR;
	
	public GameObject RaceBtn;
	public Sprite race1;
	public Sprite race2;
	public GameObject GareBtn;
	public Sprite Gare1;
	public Sprite Gare2 ;
	public GameObject BreakBtn;
	public Sprite Break1;
	public Sprite Break2;
	public Transform wheelReL;
	
	public Transform wheelReR;
	
	public Transform wheelFrL;
	
	public Transform wheelFrR;
	public float Torque;
	public bool race ;
	public bool rvs;
    public Camera cam;
	public Vector3 centerofmass;
		public float maxTorque = 40;
	RaycastHit hit;
	RaycastHit touchHit;

	void Update ()

	{
		if (Uiscript.ispause == false) {
						// rpm / 60 * 360 gives degrees per second, scaled by deltaTime: 120 rpm is
						// 720°/s, or 12° per frame at 60 fps.
						wheelFrL.Rotate (wheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		
						wheelFrR.Rotate (wheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		
						wheelReL.Rotate (wheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		
						wheelReR.Rotate (wheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		
		
		
		
		
		
						// Yaw is set from the collider's steer angle minus the current z angle.
						wheelFrL.localEulerAngles = new Vector3 (wheelFrL.localEulerAngles.x, wheelFL.steerAngle - wheelFrL.localEulerAngles.z, wheelFrL.localEulerAngles.z);
		
		
		
						wheelFrR.localEulerAngles = new Vector3 (wheelFrR.localEulerAngles.x, wheelFR.steerAngle - wheelFrR.localEulerAngles.z, wheelFrR.localEulerAngles.z);
		
		
		
						// The inspector centre of mass is reapplied every frame.
						GetComponent<Rigidbody> ().centerOfMass = centerofmass;


						for (int i = 0; i < Input.touchCount; i++)
		
						{
		
			
		
							Touch touch = Input.GetTouch (i); 
					
						Ray touchRay = cam.ScreenPointToRay (touch.position);
						
							Physics.Raycast (touchRay, out touchHit); 
					
							if (touchHit.collider != null && touchHit.collider.name == "race") {
				
								// rvs picks the torque sign, so race drives forward at +maxTorque
								// and in reverse at -maxTorque.
								if (rvs == false) {
					RaceBtn.GetComponent<SpriteRenderer>().sprite=race2;
									wheelRR.motorTorque = maxTorque * 1;
									wheelRL.motorTorque = maxTorque * 1;
					
									wheelRL.brakeTorque = 0;
									wheelRR.brakeTorque = 0;
					
								}
				
								if (rvs == true) 
								{
					RaceBtn.GetComponent<SpriteRenderer>().sprite=race2;
									wheelRR.motorTorque = maxTorque * -1;
									wheelRL.motorTorque = maxTorque * -1;
					
									wheelRL.brakeTorque = 0;
									wheelRR.brakeTorque = 0;
					
								}
				
				
							}
						
				
							if (touchHit.collider != null && touchHit.collider.name == "brake") {
					BreakBtn.GetComponent<SpriteRenderer>().sprite=Break2;
								// Brake torque is added without clearing motor torque, so both act
								// until a touch ends.
								wheelRL.brakeTorque = 70;
								wheelRR.brakeTorque = 70;
					
				
							}
					
							// Ending any touch resets both sprites and zeroes the rear motor and
							// brake torque, leaving the vehicle to coast.
							if (touch.phase == TouchPhase.Ended) 
							{
					RaceBtn.GetComponent<SpriteRenderer>().sprite=race1;BreakBtn.GetComponent<SpriteRenderer>().sprite=Break1;
								wheelRR.motorTorque = 0;
								wheelRL.motorTorque = 0;
								wheelRL.brakeTorque = 0;
								wheelRR.brakeTorque = 0;
							}
		
			}
						Ray ray = cam.ScreenPointToRay (Input.mousePosition);
						if (Physics.Raycast (ray, out hit))
						{ 
			
							if (Input.GetMouseButtonDown (0)) 
							{	
				
							
				// Each click on the gear button flips rvs and swaps its sprite, so the next race
				// press drives the other way.
				if (hit.collider.name == "gare") {
									if (rvs == false) {
						GareBtn.GetComponent<SpriteRenderer>().sprite=Gare2;
										rvs = true;
					
									} else if (rvs == true) {
						GareBtn.GetComponent<SpriteRenderer>().sprite=Gare1;
										rvs = false;
					
									}
					
								}
				
			}
		}  
	} else {
		// While paused, drive is removed and a 100 brake holds the rear wheels.
		wheelRR.motorTorque = 0;
		wheelRL.motorTorque = 0;
		
		wheelRL.brakeTorque = 100;
		wheelRR.brakeTorque = 100;

		}
	}
	/// <summary>
	/// Stops the drive and applies 200 brake torque to the rear wheels, twice the pause brake.
	/// </summary>
	public void park()
	{
		wheelRR.motorTorque = 0;
		wheelRL.motorTorque = 0;
		
		wheelRL.brakeTorque = 200;
		wheelRR.brakeTorque = 200;
	}
}
