/*
 * Drives the in-game menu and lift from clicks on 3D objects. Each frame a ray from this object's
 * Camera through the mouse picks a collider; pressing tints its sprite gray, and releasing tints
 * it white and acts by the collider's name: pause, cycle cameras, resume, reload, go to the menu
 * or the next scene, or start the lift. The lift moves with counter i between 0 and 800, and the
 * static ispause, islift and nolift flags are shared with other scripts.
 */
using UnityEngine;

public class Uiscript : MonoBehaviour
{
    private Ray ray;
    private RaycastHit hit;
    public GameObject pausemenu;
    public GameObject buttons;
    public static bool ispause=false;
    public GameObject loading;
    public GameObject cam1,cam2,cam3;
	public GameObject lift;
   public static bool islift;
   public static bool nolift;
	public GameObject up,down;
	public GameObject btup,btdown;
	int i;
    // Update is called once per frame
    void Update()
	{

		if (ispause) {
			buttons.SetActive(false);
		}
		// Raising: i rises one per frame and the lift moves 0.01 up for i from 1 to 799, about
		// 7.99 units in all, then stops at exactly 800.
		if (islift == true) {
			i++;
			if (i < 800) {
				lift.transform.Translate (0, 0.01f, 0);
			}
			if (i == 800) {			
				islift = false;
			
			}


		}

		// Lowering counts i back down to 0, moving 0.01 down each frame, so the lift returns to
		// where it started.
		if (nolift == true) {
			i--;
			if (i >0) {
				lift.transform.Translate (0, -0.01f, 0);
			}
			if (i ==0) {			
				nolift = false;

			}


		}
        ray = GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {
                ButtonSelector(hit.collider.name, false);
				if (hit.collider.name == "pause")
				{
					ispause = true;
					pausemenu.SetActive(true);

				}
                if (hit.collider.name == "camera")
                {
                    // Cycles cam1 to cam2 to cam3 and back; if none is active, the final branch
                    // turns cam1 on.
                    if (cam1.activeSelf == true)
                    {
                        cam1.SetActive(false);
                        cam2.SetActive(true);
                    }
                    else if (cam2.activeSelf == true)
                    {
                        cam2.SetActive(false);
                        cam3.SetActive(true);
                    }
                    else
                    {
                        cam3.SetActive(false);
                        cam1.SetActive(true);
                    }
                }
				if (hit.collider.name == "Resume")
				{
					ispause = false;
					pausemenu.SetActive(false);
					buttons.SetActive(true);
				}

				if (hit.collider.name == "Restart")
				{
                    loading.SetActive(true);
					ispause = false;
                    Application.LoadLevel(Application.loadedLevelName);
				}

				if (hit.collider.name == "back")
				{
                    loading.SetActive(true);
					ispause = false;
					Application.LoadLevel("MainMenu");
				}

				if (hit.collider.name == "Next")
				{
					loading.SetActive(true);
					ispause = false;
                    // Loads the scene whose build index is one above the current one.
                    Application.LoadLevel(Application.loadedLevel + 1);
				}
                // The lift buttons only start from a rest position, up when i is 0 and down when i
                // is 800, so a press mid-travel is ignored.
                if (hit.collider.name == "btup" && i == 0)
                    islift = true;
                if (hit.collider.name == "btdown" && i == 800)
                    nolift = true;
                if (hit.collider.name == "rate1")
                {
                    Application.OpenURL("market://details?id=com.example.carlifter");
                }
                
                    
                }



            if (Input.GetMouseButtonDown(0))
            {
                ButtonSelector(hit.collider.name, true);
            }
        }

		// Escape opens the pause menu as the pause button does, and also hides buttons at once.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			ispause = true;
			pausemenu.SetActive(true);
			buttons.SetActive (false);


		}
    }

    void ButtonSelector(string buttonName, bool pressed)
    {
        // Looks the button up by the hit collider's name and tints its SpriteRenderer if it has
        // one: gray while pressed, white on release.
        SpriteRenderer spri = GameObject.Find(buttonName).GetComponent<SpriteRenderer>();

        if (spri != null)
        {
            if (pressed == true)
            {
                spri.color = Color.gray;
            }
            else
            {
                spri.color = Color.white;
            }
        }
    }
}
