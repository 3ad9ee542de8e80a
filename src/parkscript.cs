/*
 * Detects a finished parking by tracking four trigger markers and runs a two-stage sequence.
 * OnTriggerStay sets a flag and keeps the marker object for each one touched, and OnTriggerExit
 * clears the flag. Once all four hold, Update hides the markers, calls park() and stores stage
 * code 15 or 25 in i. The next frame acts on it: 15 moves com and aims the arrow at the second
 * position, and 25 saves progress and shows the completion panel. Hitting an enemy or traffic car
 * shows the fail panel.
 */
using UnityEngine;

public class parkscript : MonoBehaviour {
	
	public bool isleft, isright, isbleft, isbright;
		
	public Transform[] positions;
	
	public Transform arrow;
	Transform look;

	GameObject c0, c1, c2, c3;
	
	public int i;
	
	public bool issit;
	
	public GameObject complete, Failed;
	
	public GameObject park2, buttons, com, cam1, cam2;
	
	// Use this for initialization
	void Start () {
		look=positions[0];
	}
	
	// Update is called once per frame
	void Update () {
		
		arrow.LookAt(look);
		
		if(i==25)
		{
			i=0;
			if(Application.loadedLevelName!="10"){
				// opl keeps the highest finished scene index and only rises, e.g. finishing index
				// 3 with opl at 2 stores 3. Scene "10" is never saved.
				if(PlayerPrefs.GetInt("opl")<Application.loadedLevel)
				{
					PlayerPrefs.SetInt("opl",Application.loadedLevel);
				}
			}
			buttons.SetActive(false);
			Uiscript.ispause=false;
			complete.SetActive(true);	
		}	
		
		if(i==15)
		{
			i=0;
			// issit makes the second-stage setup run once and turns the next parking into stage
			// 25.
			if(!issit)
			{
				com.transform.Rotate(0f,-50f,0f);
				com.transform.localPosition=new Vector3(0,2.5f, -3);
				look=positions[1];
				park2.SetActive(true);
				issit=true;
			}
		}
		
		if(isleft && isright && isbleft && isbright)
		{
		
			// Moving i to the stage code, 15 after the first bay and 25 after the second, makes
			// park() run once per parking, not on every frame the flags hold.
			if(i==0)
			{
				i=issit?25:15;			
				transform.GetComponent<truckcheck1>().park();
			}
			
			
			c0.SetActive(false);
			c1.SetActive(false);
			c2.SetActive(false);
			c3.SetActive(false);

			isleft=false;
			isright=false;
			isbleft=false;
			isbright=false;
			park2.SetActive(true);
		}
	}
	
	void OnTriggerStay(Collider other)
 	{
 		if(other.name=="fleft")
		{
			isleft=true;
			c0=other.gameObject;
		}
		
		if(other.name=="fright")
		{
			isright=true;
			c1=other.gameObject;
		}
		
		if(other.name=="bleft")
		{
			isbleft=true;
			c2=other.gameObject;
		}
		
		if(other.name=="bright")
		{
			isbright=true;
			c3=other.gameObject;
		}
 	}
	
	
	void OnTriggerExit(Collider other)
 	{
 		if(other.name=="fleft")
		{
			isleft=false;
		}
		
		if(other.name=="fright")
		{
			isright=false;
		}
		
		if(other.name=="bleft")
		{
			isbleft=false;
		}
		
		if(other.name=="bright")
		{
			isbright=false;
		}
 	}

	void OnCollisionEnter(Collision coll1) 
	{						
		
		if(coll1.gameObject.tag=="enemy" || coll1.gameObject.tag=="TrafficCar" )
		{
			print("fail");
			buttons.SetActive(false);
			Failed.SetActive(true);
			Uiscript.ispause=true;
		}
 	}
	
}
