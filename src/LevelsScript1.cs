/*
 * Runs a level-select screen that loads scenes directly. Start unlocks entries 0 to the saved
 * "opl" value, inclusive, and caches then shows an ad interstitial. Each frame Escape returns to
 * "MenuScene". Otherwise a mouse ray from the main camera picks a button: a press grays it, and a
 * release whitens it and loads "Level1" to "Level10", or "MenuScene" for "back".
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class LevelsScript1 : MonoBehaviour
{
    public GameObject[] levels;
    private Ray ray;
    private RaycastHit hit;
	// Use this for initialization
	void Start ()
    {
        // levels needs at least opl + 1 entries; for example, "opl" 4 unlocks five.
        for (int i = 0; i <= PlayerPrefs.GetInt("opl"); i++)
        {
            levels[i].GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
            levels[i].GetComponent<BoxCollider>().enabled = true;
        }
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
    }
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel("MenuScene");
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);       
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {

                // The released button is restored to white before any scene change is requested.
                ButtonSelector(hit.collider.name, false);
                if (hit.collider.name == "1")
                {
                    // Each numbered button maps to a scene named "Level" followed by that number.
                    Application.LoadLevel("Level1");
                }
                if (hit.collider.name == "2")
                {
                    Application.LoadLevel("Level2");
                }
                if (hit.collider.name == "3")
                {
                    Application.LoadLevel("Level3");
                }
                if (hit.collider.name == "4")
                {
                    Application.LoadLevel("Level4");
                }
                if (hit.collider.name == "5")
                {
                    Application.LoadLevel("Level5");
                }
                if (hit.collider.name == "6")
                {
                    Application.LoadLevel("Level6");
                }
                if (hit.collider.name == "7")
                {
                    Application.LoadLevel("Level7");
                }
                if (hit.collider.name == "8")
                {
                    Application.LoadLevel("Level8");
                }
                if (hit.collider.name == "9")
                {
                    Application.LoadLevel("Level9");
                }
                if (hit.collider.name == "10")
                {
                    Application.LoadLevel("Level10");
                }
                if (hit.collider.name == "back")
                {
                    Application.LoadLevel("MenuScene");
                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                }
                // Runs on every release over any collider, not only level buttons. The child "bg"
                // is hidden and the child "loading" is shown.
                transform.FindChild("bg").gameObject.SetActive(false);
                transform.FindChild("loading").gameObject.SetActive(true);
            }
            if (Input.GetMouseButtonDown(0))
            {
                ButtonSelector(hit.collider.name, true);
            }
        }
    }

    /// <summary>
    /// Finds the button by name with GameObject.Find and tints it gray while pressed and white when
    /// released.
    /// </summary>
    void ButtonSelector(string buttonName, bool pressed)
    {
        SpriteRenderer spri = GameObject.Find(buttonName).GetComponent<SpriteRenderer>();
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
