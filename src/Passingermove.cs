/*
 * Start freezes the Animator at speed 0. While Uiscript.ispause is false, a positive i counts up
 * by one each frame and hides the object when it reaches 15. While the Animator runs, the object
 * also creeps 0.0001 along local z each frame.
 */
using UnityEngine;

public class Passingermove : MonoBehaviour
{
    int i;
    public GameObject buttons, com, cam1, cam2,coll;
    private bool iscamera2;
    // Use this for initialization
    void Start ()
    {
        GetComponent<Animator>().speed = 0;
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!Uiscript.ispause)
        {
            if (i > 0)
            {
                i++;
                if (i == 15)
                {
                    i = 0;
                    gameObject.SetActive(false);
                }
            }
            if (GetComponent<Animator>().speed > 0)
            {
                transform.Translate(0, 0, 0.0001f);
            }
        }
    }
    /// <summary>
    /// Only stores the flag.
    /// </summary>
    public void checkcamera(bool camera2)
    {
        iscamera2 = camera2;
    }
}
