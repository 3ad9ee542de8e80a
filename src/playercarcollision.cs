/*
 * Fails the level when this object hits an enemy: hides the buttons, shows the fail panel and
 * tells states.
 */
using UnityEngine;

public class playercarcollision : MonoBehaviour
{
	
	
	
	public GameObject Failed, buttons;
	
	void OnCollisionEnter(Collision other)
 	{
		if(other.collider.tag=="enemy")
		{
			buttons.SetActive(false);
			Failed.SetActive(true);
			states.isfailed();
		}
 	}
	
	
	public GAMEStates states;

	void Start()
	{
	}

	void Update()
	{
	}
}
