/*
 * Turns drags on an on-screen steering wheel into a steering value for the attached CarController.
 * A running angle, total, grows or shrinks as the pointer circles the wheel's centre, is kept near
 * ±270 and is written as total / divider to carScript.steer. In the editor the mouse and the
 * Horizontal axis drive it; elsewhere only touches inside steeringRect2 do. Once the pointer
 * lifts, Update winds total back toward zero by 14 per frame, and OnGUI draws the wheel texture
 * turned by total degrees.
 */
using UnityEngine;

[RequireComponent(typeof(CarController))]
public class Rotation : MonoBehaviour
{
    bool flag;
    bool isMouseUp=false;
    Rect steeringRect;
    Rect steeringRect2;
    /// <summary>
    /// Static, so other scripts can hide the drawn wheel; OnGUI draws the texture only while it is
    /// true, and Start sets it true.
    /// </summary>
    public static bool stopsteer;
    public Texture2D texture_steering;
    float stx;
    float sty;
    CarController carScript;
    Vector2 p1, p2;
    float angle2, angle1;
    float total;
    float prevtotal;
    bool isClockwise;
 bool isPaused;
      int Platform;
 RaycastHit hit,hit2;

   int steeringFingerId;
	void  Pause ( bool val  )
	{
		isPaused = val;
	}
	void  Start (){
		stopsteer = true;
		sty = 300;
		stx = 20;
        flag = false;
  	    carScript = GetComponent<CarController>();
		// steeringRect is the drawn wheel at 1.5 times the texture size; steeringRect2 is a larger
		// hit area at x 0 starting 80 pixels higher, so touches a little outside the picture still
		// grab the wheel.
		steeringRect = new Rect( stx, sty, texture_steering.width*1.5f, texture_steering.height *1.5f);
		steeringRect2 = new Rect( 0, sty-80, texture_steering.width+60, texture_steering.height+140);
  	    Platform = (int)Application.platform;
	}
	
	void  Update (){

	
		if (!CarController.pause)
      	{
			int count = Input.touchCount;



                              // In the Windows or macOS editor the Horizontal axis adds 8 degrees
                              // per unit of axis each frame, with no clamp here; OnDrag and OnGUI
                              // clamp total later.
                              if (Platform == (int) RuntimePlatform.WindowsEditor || Platform == (int)RuntimePlatform.OSXEditor)
      {
			
                    if (Input.GetAxis("Horizontal") > 0)
                    {
                        isMouseUp = false;
                           total += Input.GetAxis("Horizontal") * 8;

                        carScript.steer = total / carScript.divider;
                   
                    }
                   if ( (Input.GetAxis ("Horizontal")<0))
                    {
                        isMouseUp = false;
                        total += Input.GetAxis("Horizontal") * 8;
                        carScript.steer = total / carScript.divider;
                    }




      
          if (Input.GetMouseButtonDown(0))
        {
			OnDown (new Vector2( Input.mousePosition.x ,Input.mousePosition.y ));
        }

        if (Input.GetMouseButton(0))
        {
			OnDrag (new Vector2((Input.mousePosition.x),(Input.mousePosition.y)));
        }
        else if (Input.GetMouseButtonUp(0))
        {
			OnUp ();
        }
            }
            else
            {



                // With no touches at all the wheel is released every frame, so the return to
                // centre starts even if no Ended phase was seen.
                if (count == 0)
                {
                    OnUp();
                }
                for (int id = 0; id < Input.touchCount; id++)
                {
                    Touch touch = Input.GetTouch(id);
                    if (touch.phase == TouchPhase.Began && isInBounds(touch.position))
                    {
                        OnDown(touch.position);
                        // The finger is kept by its fingerId, which stays the same while other
                        // fingers come and go; only its own Ended or Canceled releases the wheel.
                        steeringFingerId = touch.fingerId;
                    }

                    if (touch.phase == TouchPhase.Moved && isInBounds(touch.position))
                    {

                        OnDrag(touch.position);
                    }
                    else if (touch.phase == TouchPhase.Ended)
                    {
                        if (touch.fingerId == steeringFingerId)
                        {
                            OnUp();
                        }
                    }
                    else if (touch.phase == TouchPhase.Canceled)
                    {
                        if (touch.fingerId == steeringFingerId)
                        {
                            OnUp();
                        }
                    }

                }
            }

		 // Return to centre moves 14 degrees per frame toward zero and snaps to zero when it would
		 // cross it: for total 30 the frames give 16, 2, then -12, which becomes 0 and ends the
		 // return.
		 if (isMouseUp)
         		{
			if (total > 0)
			{
				total -= 14;
				if (total < 0)
				{
					total = 0;
					isMouseUp = false;
				}
				carScript.steer = total / carScript.divider;

			}
			else if (total < 0)
			{
				total += 14;
				if (total > 0)
				{
					total = 0;
					isMouseUp = false;
				}
				carScript.steer = total / carScript.divider;

			}
		}
      	}
    }

    bool isInBounds(Vector2 position)
    {
        // Touch and mouse positions count y from the bottom and GUI rects from the top, so y is
        // flipped before testing against steeringRect2.
        Vector2 v2 = new Vector2(position.x, Screen.height - position.y);
        return steeringRect2.Contains(v2);
        
    }


    void OnDown( Vector2 touch )
    { 
		isMouseUp=false;
		p1 = touch;
	
		// The centre is steeringRect's middle with y turned into bottom-up screen units to match
		// the pointer; angle1 is where the drag starts.
		angle1 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx + steeringRect.width / 2, Screen.height - sty - steeringRect.height / 2), p1);

	}

    void OnDrag( Vector2 touch )
    {
		angle2 = GetAngleOfLineBetweenTwoPoints(new Vector2(stx + steeringRect.width / 2,  Screen.height - sty - steeringRect.height / 2), touch);
      
    	// The clamp runs before this drag's change is added, so total can pass ±270 by one step
    	// until the next clamp here or in OnGUI.
    	if (total > 270)
		{
			total = 270;
		}
		if (total < -270)
		{
			total = -270;
		}
		
        // Angles are truncated to whole degrees. When both are negative or both positive, the
        // change in their sizes is added: from -30 to -40 adds 10, and from 30 to 20 also adds 10.
        // If either is zero or their signs differ, total is left as is for that step.
        int x = (int)angle1;
        int y = (int)angle2;
        if (x != y)
        {
			
            if ((x < 0) && (y < 0))
            {
				
                total = total + Mathf.Abs(y) - Mathf.Abs(x);
                carScript.steer = total / carScript.divider;
				
            }
            if ((x > 0) && (y > 0))
            {
			
                total = total + Mathf.Abs(x) - Mathf.Abs(y);
                carScript.steer = total / carScript.divider;
				
            }

            // isClockwise records whether the last change raised or lowered total; prevtotal keeps
            // the value to compare with next time.
            if (total >= prevtotal)
            {
                isClockwise = true;          
            }
            else if (total <= prevtotal)
            {
                isClockwise = false;             
            }
            prevtotal = total;
        }
        
        // The end of this step becomes the start of the next, so each call adds only the movement
        // since the previous one.
        angle1 = angle2;
        
        p1 = touch;
		
    }

   

   void OnUp( )
   {
       // Setting isMouseUp hands total to Update's return-to-centre code on the next frame.
       angle1 = angle2;
	  
	   isMouseUp=true;

    }

    float GetAngleOfLineBetweenTwoPoints(Vector2 p1, Vector2 p2)
    {
        float xDiff = p2.x - p1.x;
        float yDiff = p2.y - p1.y;
        // Atan2 gives radians from -π to π, converted here to degrees from -180 to 180, measured
        // from the positive x axis.
        return Mathf.Atan2(yDiff, xDiff) * (180 / Mathf.PI);
    }

    void OnGUI()
    {
       
        if (transform!=null && !CarController.pause)
       {
	
		 if (total > 270)
		{
			total = 270;
		}
		if (total < -270)
		{
			total = -270;
		}
            GUI.color = new Color32(255, 255, 255, 150);
            GUI.depth = 2;
        
 
        GUI.color = new Color32(255, 255, 255, 255);

        // Rotates the GUI matrix by total degrees around steeringRect's centre in GUI coordinates
        // so the texture turns with the wheel; the rotation stays on GUI.matrix for the rest of
        // this OnGUI call.
        GUIUtility.RotateAroundPivot(total, new Vector2(stx + steeringRect.width / 2, sty + steeringRect.height / 2));
		if (stopsteer==true)
		{
        	GUI.DrawTexture(steeringRect, texture_steering);
		}
        
			
        }
		
		
	}

    
}
