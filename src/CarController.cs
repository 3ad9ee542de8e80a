/*
 * Turns clicks or touches on three on-screen pads into WheelCollider torques for a four-wheel car.
 * Each unpaused Update first releases all brakes. It then picks the gas, brake and gear pads by
 * raycasting from hcamera, using the mouse in the Unity editors and touches elsewhere, and latches
 * the result in apply_gas or apply_brakes. It converts that latch into power or brake and writes
 * torque and steer angle to wheels[0..3]. Wheel meshes and a looping idle sound, whose pitch rises
 * while gas is held, follow the colliders. The static pause flag hides the pads and holds the
 * wheels, while Pause() clears input and applies a brake scaled by mass.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Timers;
using UnityEngine.UI;


[RequireComponent(typeof(Rigidbody))]
public class CarController : MonoBehaviour
{

    /// <summary>
    /// Entries 0 and 1 are the steered wheels, and 2 and 3 always get motor torque when not
    /// braking. Each entry read through GetCollider must carry a WheelCollider, and all four are
    /// written every frame.
    /// </summary>
    public Transform[] wheels;
    public Transform[] frdisks;
    /// <summary>
    /// Wheel meshes spun from collider rpm. There are four entries, or six when isMoreTyres is set,
    /// where entries 4 and 5 copy the rear wheels 2 and 3.
    /// </summary>
    public Transform[] tyre;
    GameObject car;
	public float maxSteer = 30f;
    /// <summary>
    /// Start replaces this with 270 divided by the saved "steer" setting, so the inspector value
    /// does not survive. For example, the default setting of 10 gives 27.
    /// </summary>
    public float divider = 30f;
    /// <summary>
    /// Pushed to the Rigidbody in Start and again on every unpaused frame, so a change made while
    /// running takes effect on the next frame.
    /// </summary>
    public Vector3 Center_of_Mass;
    public Vector3 Center_of_Mass_Break;
    /// <summary>
    /// Scales the ±0.6 gas factor into motor torque.
    /// </summary>
    public float enginePower;
    public float power;
    public float brake;
    /// <summary>
    /// This class only reads it, copying it every frame to the steer angle of wheels 0 and 1.
    /// </summary>
    public float steer;
    public bool isForwardGear;
    private string gearstring = "Forward";
    private int keypressed;
    /// <summary>
    /// The pads are matched by reference against the raycast hit, so each needs a collider on that
    /// same object. Gas and brake tilt 30° about X while they are active.
    /// </summary>
    public GameObject GasPad;
    public GameObject BreakPad;
    public GameObject GearPad;
    public Sprite gearForward;
    public Sprite gearReverse;
    private bool isCollisionEnable = true;
    public Camera hcamera;
    private bool front;
    private bool back;
    /// <summary>
    /// These are latched pedal states that persist across frames. They stay set until a release
    /// over the gas or brake pad, a touchless frame on Android or iPhone, or Pause clears them, and
    /// the touch path's gas-off branch clears gas alone. Gas wins when both are set.
    /// </summary>
    private bool apply_gas;
    private bool apply_brakes;
    private bool isPaused;
    private bool animat;
    private CarController carscript;
    private Vector3 v3StartRot;
    private Vector2 v2Axis;
    private float fStartAngle;
    private bool flag;
    private Vector2 lastMousePosition;
    public float totalRotation =0.0f;
    private bool reachedMaxRotation = false;
    private bool isMouseUp = false;
    /// <summary>
    /// Application.platform stored as an int. Only the Windows and macOS editors take the mouse
    /// path; every other platform takes the touch path.
    /// </summary>
    private int platform;
    private RaycastHit hitt;
    public int i;
    private RaycastHit hit;
    private RaycastHit hit2;
    private Ray ray;
    private bool isGameOver;
    private WheelHit whit;
    /// <summary>
    /// True only when the saved "fourwheeldrive" setting is 1, since a missing setting reads as 0.
    /// Otherwise only wheels 2 and 3 are driven.
    /// </summary>
    public bool isFourWheelDrive;
    public bool isGameStart;
    public static bool isOutSideGameStarted;
    public AudioClip sound_carIdle;
    public AudioSource carIdle_audio;
    public AudioClip crashsound;
    /// <summary>
    /// Level time at Start. Update turns isCollisionEnable back on once more than 0.5 s has passed
    /// since then.
    /// </summary>
    private float timeToCollide;
    private Texture2D handleTexture;
    private RaycastHit hitinside;
    // No ignition step sets these, so the car counts as started and the horn works from the start.
    private bool StartTheCar = true;
    /// <summary>
    /// The mouse path sounds the horn only while this is false; the touch path checks StartTheCar
    /// instead.
    /// </summary>
    private bool EngineStart = false;
    public AudioClip Carignition;
    public GameObject StartTheCarText;
    public GameObject hornButton;
    public AudioClip hornSound;
    public float Brake;
    private string previousCollider = string.Empty;
    private bool iscollided = false;
    public bool isMoreTyres;
    public bool soundPlay = true;
    public bool soundStopFlag = true;
    /// <summary>
    /// Shared by every instance. While it is true, Update hides the gas and brake pads and holds
    /// each wheel at brake torque 50 instead of reading input.
    /// </summary>
    public static bool pause;
    private bool touchDown = false;
    public float forceStrength;
    private bool isGoingForward = false;
    private bool isGoingReverse = false;

    /// <summary>
    /// Resets the run state, applies the centre of mass and the saved settings, and builds the
    /// looping idle AudioSource that the pitch logic in Update adjusts.
    /// </summary>
    void Start()
    {
        isOutSideGameStarted = true;
        isGameStart = true;
        pause = false;
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        timeToCollide = Time.timeSinceLevelLoad;
        isCollisionEnable = true;
        iscollided = false;
        GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
        isForwardGear = true;
        apply_gas = false;
        apply_brakes = false;
        platform = (int)Application.platform;
        carscript = GetComponent<CarController>();
        flag = false;
        divider = 270f/PlayerPrefs.GetInt("steer",10);
        isFourWheelDrive = (PlayerPrefs.GetInt("fourwheeldrive") == 1) ? true : false;
        sound_carIdle = (AudioClip)Resources.Load("Sounds/Car Idle", typeof(AudioClip));
        handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
        // The horn in Update plays through GetComponent<AudioSource>(), which returns the first
        // AudioSource on the object, not necessarily this one.
        carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
        carIdle_audio.clip = sound_carIdle;
        carIdle_audio.playOnAwake = false;
        carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
        carIdle_audio.volume = 0.6f;
        carIdle_audio.loop = true;
        // The loop starts after 2 s. Until then isPlaying is false, so the touch path skips its
        // per-frame pitch ramp and gas refresh.
        carIdle_audio.PlayDelayed(2.0f);

    }
    public void SoundPlayOneTime()
    {
        soundPlay = false;
        soundStopFlag = true;
    }

    public void SoundStop()
    {
        carIdle_audio.Stop();
        soundStopFlag = false;
        soundPlay = true;
    }

    public void isGameStarted(bool started) {
        isGameStart = started;
    }
    public void Default() {
        GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
    }
    /// <summary>
    /// Works in a fixed order each frame: release brakes, read input into the latches, turn the
    /// latches into power or brake, write the colliders, then animate the visuals. Because input is
    /// read before torque is written, a press acts in the same frame.
    /// </summary>
    void Update()
    {        
        if (Input.GetKeyDown(KeyCode.Escape))
        {
        }
        if (!pause)
        {
            GasPad.SetActive(true);
            BreakPad.SetActive(true);
            GetCollider(0).brakeTorque = 0;
            GetCollider(1).brakeTorque = 0;
            GetCollider(2).brakeTorque = 0;
            GetCollider(3).brakeTorque = 0;
            // The default ray comes from the mouse and is replaced by the first touch when there
            // is one; both input paths below cast their own rays again.
            ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
                ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
            GetComponent<Rigidbody>().centerOfMass = Center_of_Mass;
            Center_of_Mass_Break = Center_of_Mass;
            GasPad.transform.localRotation = Quaternion.Euler(0, 0, (0));
            BreakPad.transform.localRotation = Quaternion.Euler(0, 0, (0));
            power = 0;
            brake = 0;
            int i = 0;
            int maxTouches = Input.touchCount;
            Touch touch;
            // On a phone with no finger down both latches clear, so lifting every finger always
            // stops gas and brake.
            if(maxTouches == 0)
            {
                if (platform == (int)RuntimePlatform.Android || platform == (int)RuntimePlatform.IPhonePlayer)
                {
                    power = 0;
                    brake = 0;
                    apply_brakes = false;
                    apply_gas = false;
                }
            }
            touchDown = false;
            if (platform == (int)RuntimePlatform.WindowsEditor || platform == (int)RuntimePlatform.OSXEditor)
            {
                ray = hcamera.ScreenPointToRay(Input.mousePosition);
                if (Physics.Raycast(ray, out hit))
                {
                    // Gas uses the held-button test. Horn, brake and gear use the press-frame test,
                    // so one click sounds the horn or toggles the gear exactly once.
                    if (Input.GetMouseButton(0))
                    {
                        if (hit.collider.gameObject == GasPad)
                        {
                            Debug.Log(hit.collider.gameObject.name);
                            apply_gas = true;
                            apply_brakes = false;
                            touchDown = true;
                        }                        
                    }
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (hit.collider.gameObject == hornButton && !EngineStart)
                            GetComponent<AudioSource>().PlayOneShot(hornSound);
                        if (hit.collider.gameObject == BreakPad)
                        {
                            Debug.Log(hit.collider.gameObject.name);
                            apply_brakes = true;
                            apply_gas = false;
                        }
                        if (hit.collider.gameObject == GearPad)
                        {
                            Debug.Log(hit.collider.gameObject.name);
                            if (isForwardGear)
                            {
                                hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
                            }
                            else
                            {
                                hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
                            }
                            isForwardGear = !isForwardGear;
                        }
                    }
                    // A release clears the latches only when the pointer is still over the gas or
                    // brake pad; releasing anywhere else leaves gas or brake applied.
                    if (Input.GetMouseButtonUp(0))
                    {

                        print(" stop");
                        if (Physics.Raycast(ray, out hit))
                        {
                            print("gase stop");
                            if (hit.collider.gameObject == GasPad ||  hit.collider.gameObject == BreakPad)
                            {
                                power = 0;
                                brake = 0;
                                apply_brakes = false;
                                apply_gas = false;
                            }
                        }
                    }                    
                }
                // Pitch climbs 0.01 a frame while gas is held, capped just above 1.4, and falls
                // 0.02 a frame toward 1.0 otherwise. For example, from 1.0 it takes 40 frames to
                // reach 1.4 and 20 frames to come back.
                if(touchDown)
                {
                    if (carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }
                }
                else if(!touchDown)
                {
                    if (carIdle_audio.pitch > 1.0f)
                    {
                        carIdle_audio.pitch -= 0.02f;
                    }
                    else if (carIdle_audio.pitch < 0)
                    {
                        carIdle_audio.pitch = 0;
                    }
                }

            }
            else
            {
                print("entercondition elsee ");
                bool tempgasapply = false;
                // This first pass reacts to the press and release phases of every finger, so
                // several pads can be pressed in the same frame.
                for (; i < maxTouches && !isGameOver; i++)
                {
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
						if (touch.phase == TouchPhase.Began) {
                           
                            if (hit.collider.gameObject == hornButton && StartTheCar)
                                GetComponent<AudioSource>().PlayOneShot(hornSound);
                            if (hit.collider.gameObject == GasPad)
                            {
                                apply_gas = true;
                                apply_brakes = false;
                                touchDown = true;

                            }
                            if (hit.collider.gameObject == BreakPad)
                            {
                                apply_brakes = true;
                                apply_gas = false;

                            }
                            if (hit.collider.gameObject == GearPad)
                            {
                                if (isForwardGear)
                                {
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
                                }
                                else
                                {
                                    hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearForward;
                                }
                                isForwardGear = !isForwardGear;
                            }
                            
                        }
                        // A finger lifting over gas or brake clears both latches even if another
                        // finger still rests on gas. In that case the second pass sets gas again
                        // while the idle sound plays.
                        if (touch.phase == TouchPhase.Ended) {
                            if (hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
                            {
                                power = 0;
                                brake = 0;
                                apply_brakes = false;
                                apply_gas = false;
                            }                            
                        }
                    }
                }
                touchDown = false;
                i = 0;
                // The second pass ignores the phase: any finger on the gas pad, stationary or
                // moving, sets touchDown. The loop stops at the first such finger.
                for (; i < maxTouches && !isGameOver; i++)
                {
                    touch = Input.GetTouch(i);
                    ray = hcamera.ScreenPointToRay(touch.position);
                    if (Physics.Raycast(ray, out hit))
                    {
                        if (hit.collider.gameObject == GasPad)
                        {
                            touchDown = true;
                            break;
                        }
                    }
                }
                // Gas is set again every frame a finger is over the gas pad; only the pitch stops
                // climbing above 1.4.
                if(carIdle_audio.isPlaying && touchDown)
                {
                    if(carIdle_audio.pitch <= 1.4f)
                    {
                        carIdle_audio.pitch += 0.01f;
                    }
                    apply_gas = true;
                    apply_brakes = false;
                }
                else if(carIdle_audio.isPlaying && !touchDown && carIdle_audio.pitch >= 1.0f)
                {
                    carIdle_audio.pitch -= 0.02f;
                    power = 0;
                    brake = 0;
                    apply_gas = false;
                }
            }
            // Gas is checked first, so with both latches set the car accelerates and brake stays
            // 0.
            if (apply_gas)
            {
                GasPad.transform.localRotation = Quaternion.Euler(30, 0, (0));
				if(isForwardGear)
                	power = 0.6f;
				else
					power = -0.6f;
            }
            else if (apply_brakes)
            {
                BreakPad.transform.localRotation = Quaternion.Euler(30, 0, (0));
                Debug.Log(GetComponent<Rigidbody>().velocity.sqrMagnitude);
                // Brake torque scales with mass; for example, a 1200 kg body gives 6.
                brake = GetComponent<Rigidbody>().mass * 0.005f;
            }
            // Final motor torque. For example, enginePower 15 gives 0.6 × 15 = 9 in forward gear
            // and -9 in reverse.
            power = power * enginePower * 1;
            GetCollider(0).steerAngle = steer;
            GetCollider(1).steerAngle = steer;
            // Braking cuts the motor torque of all four wheels. Without braking, all brakes are
            // released and torque is applied.
            if (brake > 0)
            {
                GetCollider(0).brakeTorque = brake;
                GetCollider(1).brakeTorque = brake;
                GetCollider(2).brakeTorque = brake;
                GetCollider(3).brakeTorque = brake;
                GetCollider(0).motorTorque = 0;
                GetCollider(1).motorTorque = 0;
                GetCollider(2).motorTorque = 0;
                GetCollider(3).motorTorque = 0;
            }
            else
            {                
                GetCollider(0).brakeTorque = 0;
                GetCollider(1).brakeTorque = 0;
                GetCollider(2).brakeTorque = 0;
                GetCollider(3).brakeTorque = 0;
                GetCollider(2).motorTorque = power;
                GetCollider(3).motorTorque = power;
                if (isFourWheelDrive)
                {
                    GetCollider(0).motorTorque = power;
                    GetCollider(1).motorTorque = power;
                }
                if(isMoreTyres)
                {

                }
            }
            // A saved "steering" value of 0 shows the collider steer angle. Any other value shows
            // device tilt as acceleration.x × 20 degrees, so a reading of 0.5 turns the disks 10°.
            if(PlayerPrefs.GetInt("steering") == 0)
            {
                frdisks[0].localRotation = Quaternion.Euler(0, GetCollider(0).steerAngle, 0);
                frdisks[1].localRotation = Quaternion.Euler(0, GetCollider(1).steerAngle, 0);
            }
            else
            {
                frdisks[0].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
                frdisks[1].localRotation = Quaternion.Euler(0, Input.acceleration.x * 20, 0);
            }
            // rpm × 6 gives degrees per second (360 / 60), which is then scaled by frame time. For
            // example, 100 rpm at 60 fps turns the mesh 10° a frame.
            tyre[0].Rotate((GetCollider(0).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[1].Rotate((GetCollider(1).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[2].Rotate((GetCollider(2).rpm * 6) * Time.deltaTime, 0, 0);
            tyre[3].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
            if(isMoreTyres)
            {
                tyre[4].Rotate((GetCollider(2).rpm * 6) * Time.deltaTime, 0, 0);
                tyre[5].Rotate((GetCollider(3).rpm * 6) * Time.deltaTime, 0, 0);
            }

            if (Time.timeSinceLevelLoad - timeToCollide > 0.5f && !isCollisionEnable)
            {
                isCollisionEnable = true;
            }
        }
        else
        {
            // While paused, the pads are hidden so they cannot be hit, and a fixed brake torque of
            // 50 holds every wheel. Motor torque keeps its last value.
            GasPad.SetActive(false);
            BreakPad.SetActive(false);
            GetCollider(0).brakeTorque = 50;
            GetCollider(1).brakeTorque = 50;
            GetCollider(2).brakeTorque = 50;
            GetCollider(3).brakeTorque = 50;
        }
    }

    public void stopAllSounds()
    {
        carIdle_audio.Stop();
    }
    /// <summary>
    /// Fetches the component on each call. It is called only with 0 to 3, and wheels[n] must have a
    /// WheelCollider.
    /// </summary>
    WheelCollider GetCollider(int n)
    {
        return wheels[n].gameObject.GetComponent<WheelCollider>();
    }
    /// <summary>
    /// Clears input and brakes each wheel with mass × 0.9 whatever val is; for example, 1000 kg
    /// gives 900. It does not set the static pause flag, so the next Update rewrites these torques.
    /// </summary>
    public void Pause(bool val)
    {
        isPaused = val;
        power = 0;
        brake = 0;
        apply_brakes = false;
        apply_gas = false;
        GetCollider(0).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
        GetCollider(1).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
        GetCollider(2).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
        GetCollider(3).brakeTorque = GetComponent<Rigidbody>().mass * 0.9f;
        GetCollider(0).motorTorque = 0;
        GetCollider(1).motorTorque = 0;
        GetCollider(2).motorTorque = 0;
        GetCollider(3).motorTorque = 0;
    }
    /// <summary>
    /// Once this is true, Update's touch loops skip every touch, which ends touch driving. The
    /// mouse path is not affected.
    /// </summary>
    void SetGameOverWithCrash(bool val)
    {
        isGameOver = val;
    }
    void OnCollisionEnter(Collision collision)
    {

    }

    /// <summary>
    /// Engine power stays at 30 for every frame the car touches a "forc" collider. It drops to 15
    /// when the car leaves, not back to its earlier value.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.collider.tag == "forc")
        {
            enginePower = 30;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.collider.tag == "forc")
        {
            enginePower = 15;
        }
    }

    /// <summary>
    /// Checks only the first touch and reports whether it began this frame. The two helpers below
    /// do the same for the moved and ended phases.
    /// </summary>
    bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                return true;
            }
        }
        return false;
    }

    bool isTouchMoved()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Moved)
            {
                return true;
            }
        }
        return false;
    }

    bool isTouchEnded()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                return true;
            }
        }
        return false;
    }
}
