/*
 * Runs a level-select panel whose buttons are picked by raycasting from cam through the mouse.
 * Start unlocks entries 0 to the saved "opl" value by hiding their overlay sprite and enabling
 * their BoxCollider. A press darkens the hit button and a release restores it. Releasing on "1" to
 * "10" shows the loading object and records that number, and "back" swaps to the dmanu panel.
 * loadnewlevel then loads the scene named by that number, such as "3", or "0" if nothing was
 * picked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsScript : MonoBehaviour
{
    public GameObject[] levels;
    private Ray ray;
    private RaycastHit hit;
    public Camera cam;
    int loadlevel;
    public GameObject levelsd, dmanu, loading;
    int chosenLevel=0;
    // Use this for initialization
    void Start()
    {
        chosenLevel = 0;
        // The bound is inclusive, so "opl" 2 unlocks entries 0, 1 and 2, and levels needs at least
        // opl + 1 entries. A missing setting reads as 0 and unlocks one entry.
        for (int i = 0; i <= PlayerPrefs.GetInt("opl"); i++)
        {
            // Zero alpha makes the covering sprite fully transparent.
            levels[i].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0,0);
            levels[i].GetComponent<BoxCollider>().enabled = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        ray = cam.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {

                // Both press and release look the button up with GameObject.Find by the collider's
                // name, so they recolor the first active object with that name.
                ButtonSelector(hit.collider.name, false);
                if (hit.collider.name == "1")
                {
                    // A later release on another number overwrites chosenLevel, so only the last
                    // pick is loaded.
                    loading.SetActive(true);
                    chosenLevel = 1;
                }
                if (hit.collider.name == "2")
                    {
                    loading.SetActive(true);
                    chosenLevel = 2;
                }
                if (hit.collider.name == "3")
                    {
                    loading.SetActive(true);
                    chosenLevel = 3;
                }
                if (hit.collider.name == "4")
                    {
                    loading.SetActive(true);
                    chosenLevel = 4;
                }
                if (hit.collider.name == "5")
                    {
                    loading.SetActive(true);
                    chosenLevel = 5;
                }
                if (hit.collider.name == "6")
                {
                    loading.SetActive(true);
                    chosenLevel = 6;
                }
                if (hit.collider.name == "7")
                {
                    loading.SetActive(true);
                    chosenLevel = 7;
                }
                if (hit.collider.name == "8")
                {
                    loading.SetActive(true);
                    chosenLevel = 8;
                }
                if (hit.collider.name == "9")
                {
                    loading.SetActive(true);
                    chosenLevel = 9;
                }
                if (hit.collider.name == "10")
                {
                    loading.SetActive(true);
                    chosenLevel = 10;
                }
                
                if (hit.collider.name == "back")
                    {
                        dmanu.SetActive(true);
                        levelsd.SetActive(false);
                   
                }
            }
            // The press tint stays until the next release over a collider whitens the button found
            // by that collider's name.
            if (Input.GetMouseButtonDown(0))
            {
                ButtonSelector(hit.collider.name, true);
            }
        }
    }
    void ButtonSelector(string buttonName, bool pressed)
    {
        SpriteRenderer spri = GameObject.Find(buttonName).GetComponent<SpriteRenderer>();
        if (pressed)
        {
            spri.color = Color.black;
        }
        else
        {
            spri.color = Color.white;
        }
    }
    public void loadnewlevel()
    {
        Application.LoadLevel(chosenLevel.ToString());
    }
}
