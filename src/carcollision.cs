/*
 * Decides win and failure for the lift level from the car's contacts. OnTriggerStay and
 * OnTriggerExit keep four flags for four named corner triggers; when all four hold in an Update,
 * the level counts as complete and its build index is saved as the highest reached. Touching an
 * "enemy"-tagged collider, or any collider other than "l1" once lifted, shows the failure screen
 * and sets Uiscript.ispause. The "up" trigger marks the car as lifted and swings the arrow from
 * positions[0] to positions[1].
 */
using UnityEngine;

public class carcollision : MonoBehaviour
{
    public bool islift;
    public GameObject Failed;
    public GameObject buttons;
    public GameObject complet;
	public GameObject parkin,parkout;
    public bool isleft,isright,isbleft,isbright;
    public Transform[] positions;
    public Transform arrow;
    private Transform look;
    private GameObject c0, c1, c2, c3;
    void OnCollisionEnter(Collision other)
    {
        if (other.collider.name != "l1")
        {
            if (islift == true)
            {
                print(other.collider.name);
                buttons.SetActive(false);
                Failed.SetActive(true);
                Uiscript.ispause = true;
            }
        }
        if (other.collider.tag == "enemy")
        {
            buttons.SetActive(false);
            Failed.SetActive(true);
            Uiscript.ispause = true;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name == "up")
        {
            islift = true;
			parkin.SetActive (false);
			parkout.SetActive (true);
        }
        if (other.name == "down")
        {
            islift = false;
        }
    }

    void Start()
    {
        look = positions[0];
    }

    // Update is called once per frame
    void Update()
    {
        arrow.LookAt(look);
        if (isleft == true && isright == true && isbleft == true && isbright == true)
        {
            // "opl" only grows: it is written when the current build index is higher than the
            // stored one, and never from the scene named "10".
            if (Application.loadedLevelName != "10" && PlayerPrefs.GetInt("opl") < Application.loadedLevel)
            {
                PlayerPrefs.SetInt("opl", Application.loadedLevel);
		

            }
         
            complet.SetActive(true);
        }
        // Once lifted, the arrow points at positions[1], so positions needs at least two entries.
        if (islift == true)
        {
            look = positions[1];
        }
			
    }

    /// <summary>
    /// Stay sets flags on every physics step while the car overlaps and Exit clears them, so each
    /// flag tells whether that corner is inside its trigger right now.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if (other.name == "isleft")
        {
            isleft = true;
            c0 = other.gameObject;
        }
        if (other.name == "isright")
        {
            isright = true;
            c1 = other.gameObject;
        }
        if (other.name == "isbleft")
        {
            isbleft = true;
            c2 = other.gameObject;
        }
        if (other.name == "isbright")
        {
            isbright = true;
            c3 = other.gameObject;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.name == "isleft")
        {
            isleft = false;
        }
        if (other.name == "isright")
        {
            isright = false;
        }
        if (other.name == "isbleft")
        {
            isbleft = false;
        }
        if (other.name == "isbright")
        {
            isbright = false;
        }
    }
}
