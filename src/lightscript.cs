/*
 * Alternates light1 and light2 on a 40-frame cycle, light2 on from frame 20 to 39 and light1
 * otherwise; counted in frames, the blink rate follows the frame rate.
 */
using UnityEngine;

public class lightscript : MonoBehaviour {

    public GameObject light1;
    public GameObject light2; 
    int frameCount;
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        frameCount++;
        if (frameCount == 20)
        {
            light1.SetActive(false);
            light2.SetActive(true);
        }
        if (frameCount == 40)
        {
            frameCount = 0;
            light1.SetActive(true);
            light2.SetActive(false);
        }
	}
}
