/*
 * Lets a touch grab an on-screen wheel and turn it, and steers two front WheelColliders from the
 * result. A Began touch inside wheelPosition sets wheelBeingHeld and remembers its finger; while
 * held, the change in that finger's angle around wheelCenter moves wheelAngle, kept within
 * ±maximumAngle, and the front wheels get -wheelAngle / 30 degrees. When the finger ends or is
 * cancelled the wheels go straight and wheelAngle drifts back to zero at wheelFreeSpeed degrees
 * per second. OnGUI draws the texture turned by wheelAngle while the game isn't paused and buttons
 * is active.
 */
using UnityEngine;

public class Staring1 : MonoBehaviour
{


    public bool IsInDeathZone = false;

    public float maximumAngle = 500;
    public float wheelSize = 256f;
    public Vector2 deltaPivot = Vector2.zero;
    public Texture2D wheelTexture;
    public GameObject buttons;
    private float wheelAngle = 0f;
    public float wheelFreeSpeed = 200f;

	public WheelCollider wheelFL;
	public WheelCollider wheelFR;

    private bool wheelBeingHeld = false;
    private Rect wheelPosition;
    private Vector2 wheelCenter;
    private int touchId = -1;
    private float wheelTempAngle = 0f;

    public Vector2 touchDeltaPosition;
    private Vector2 touchPosition;

    private void Start()
    {
        wheelBeingHeld = false;
        // Screen.width / 2 / 2 is a quarter of the width; the wheel sits left of that point by two
        // thirds of its size, 25 pixels above the bottom edge.
        wheelPosition = new Rect(Screen.width / 2/2 - wheelSize / 1.5f, Screen.height - wheelSize - 25,
                                 wheelSize, wheelSize);

        // The rect is in GUI units with y from the top; the centre's y is flipped to bottom-up so
        // it can be compared directly with touch positions.
        wheelCenter = new Vector2(wheelPosition.x + wheelPosition.width * 0.5f,
                                    Screen.height - wheelPosition.y - wheelPosition.height * 0.5f);

        wheelAngle = 0f;
    }

    private void Update()
    {
		// Steering uses the wheelAngle left from the previous frame, and only while the wheel is
		// held: a turn of 60 gives -2 degrees on each front wheel.
		if (wheelAngle<0f) {
			if (wheelBeingHeld == true) {
				Debug.Log("left");
				wheelFL.steerAngle =wheelAngle/30*-1;
				wheelFR.steerAngle = wheelAngle/30*-1;
			}
		}
		else
		if (wheelAngle>0f) {
			if (wheelBeingHeld == true) {
				Debug.Log("right");
				wheelFL.steerAngle =wheelAngle/30*-1;
				wheelFR.steerAngle = wheelAngle/30*-1;
			}
		}


        if (wheelBeingHeld)
        {
            //when holding the wheel
            foreach(Touch t in Input.touches)
            {
                if(t.fingerId == touchId)
                {
                    touchPosition = t.position;
					// Ending or cancelling clears wheelBeingHeld and straightens the wheels, but
					// the rest of this block still runs once with the last position.
					if (t.phase==TouchPhase.Canceled || t.phase == TouchPhase.Ended) {
						wheelBeingHeld = false;
						wheelFL.steerAngle =0;
						wheelFR.steerAngle = 0;
					}
                }
            }

            // Vector2.Angle is unsigned, 0 to 180 from straight up, so the side of the centre
            // decides the sign: on the right, going from 40 to 60 takes 20 off wheelAngle.
            float newTempAngle = Vector2.Angle(Vector2.up, touchPosition - wheelCenter);

            // Near the centre the angle swings widely for small moves, so within 20 pixels the
            // wheel doesn't turn, though wheelTempAngle still updates.
            if(Vector2.Distance(touchPosition, wheelCenter) > 20f)
            {
                if(touchPosition.x > wheelCenter.x)
                {
                    wheelAngle -= (newTempAngle - wheelTempAngle);
                }
                else
                {
                    wheelAngle += (newTempAngle - wheelTempAngle);
                }
            }

            if(wheelAngle > maximumAngle)
            {
                wheelAngle = maximumAngle;
            }
            else if(wheelAngle < -maximumAngle)
            {
                wheelAngle = -maximumAngle;
            }

            wheelTempAngle = newTempAngle;
        }
        else
        {
            //fetching the wheel
            foreach(Touch t in Input.touches)
            {
                if(t.phase == TouchPhase.Began)
                {
                    if(wheelPosition.Contains(new Vector2(t.position.x, Screen.height - t.position.y)))
                    {
                        wheelBeingHeld = true;
                        wheelTempAngle = Vector2.Angle(Vector2.up, t.position - wheelCenter);
                        touchId = t.fingerId;
                    }
                }
            }

            // Free return: at 200 degrees per second and 60 frames per second each frame takes
            // about 3.3 degrees off, and once a step would overshoot, the angle is set to exactly
            // zero.
            if(!Mathf.Approximately(0f, wheelAngle))
            {
                float deltaAngle = wheelFreeSpeed * Time.deltaTime;
                if(Mathf.Abs(deltaAngle) > Mathf.Abs(wheelAngle))
                {
                    wheelAngle = 0f;
                }
                else
                {
                    if(wheelAngle > 0f)
                    {
                        wheelAngle -= deltaAngle;
                    }
                    else
                    {
                        wheelAngle += deltaAngle;
                    }
                }
            }
        }
        
    }

    public float GetAngle()
    {
        return wheelAngle;
    }

    private void OnGUI()
    {
        if(Uiscript.ispause == false){

            if (buttons.activeSelf == true)
            {

                // GUI.matrix is saved before the rotation and restored after drawing, so other GUI
                // drawing is not rotated.
                Matrix4x4 defaultMatrix = GUI.matrix;

                GUIUtility.RotateAroundPivot(-wheelAngle, wheelPosition.center + deltaPivot);

                GUI.DrawTexture(wheelPosition, wheelTexture);

                GUI.matrix = defaultMatrix;


            }
        }
    }
}
