using UnityEngine;

/// <summary>
/// Walks straight forward at 2 m/s forever, with no target or stop.
/// </summary>
public class ExampleClass1 : MonoBehaviour {

	private Transform myTransform;

	void Start() 
	{
		myTransform = transform;
	}
	
	void Update() 
	{
		//make the passenger move(translate) 2 Meters per second in the forward (z local) direction..
		myTransform.position += myTransform.forward * 2 * Time.deltaTime;
	}
}
