/*
 * Handles the main menu: a ray from cam through the mouse picks a named button, and a press grays
 * it. A release acts on it: "play" loads "Level1", "exit" quits, and "more" and "rate" open store
 * pages.
 */
using UnityEngine;

public class ManuSceneScript : MonoBehaviour
{
    RaycastHit hit;
    Ray ray;
    public GameObject levels, dmanu;
    public Camera cam;
	// Use this for initialization
	void Start ()
    {
	}
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {   
        }
        ray = cam.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Unlike the other buttons, "play" is not recolored on release, so it stays gray
                // while the level loads.
                if (hit.collider.name == "play")
                    Application.LoadLevel("Level1");
                if (hit.collider.name == "exit")
                {
                    ButtonSelector(hit.collider.name, false);
                    // Application.Quit has no effect in the editor.
                    Application.Quit();
                }
                if (hit.collider.name == "more")
                {
                    ButtonSelector(hit.collider.name, false);
                    Application.OpenURL("market://search?q=pub:gartera+dev");
                }
                if (hit.collider.name == "rate")
                {
                    ButtonSelector(hit.collider.name, false);
                    Application.OpenURL("market://details?id=com.gartera.dev.carliftercitypolice");
                }
            }
            if (Input.GetMouseButtonDown(0))
            {
                ButtonSelector(hit.collider.name, true);
            }
        }
    }
    void ButtonSelector(string buttonName, bool pressed)
    {
        SpriteRenderer spri = GameObject.Find(buttonName).GetComponent<SpriteRenderer>();
        // Recoloring is skipped when the named object has no SpriteRenderer.
        if (spri != null)
        {
            if (pressed)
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
