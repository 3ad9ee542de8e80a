/*
 * Runs an alternative main menu. Start resets the time scale and shows an ad interstitial. Each
 * frame a ray from cam through the mouse picks a named button: pressed buttons turn gray and
 * released ones turn white. "play" opens "LevelsScene", while "more" and "rate" open store pages.
 */
using UnityEngine;

public class ManuSceneScript1 : MonoBehaviour
{
    public Camera cam;
    RaycastHit hit;
    Ray ray;
    
	// Use this for initialization
	void Start ()
    {
        // Restores normal time in case the previous scene left the time scale at another value,
        // such as 0 for a pause.
        Time.timeScale = 1;

        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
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
                // Every released button is whitened before its action, including buttons that have
                // no action.
                ButtonSelector(hit.collider.name, false);
                if (hit.collider.name == "play")
                {
                    Application.LoadLevel("LevelsScene");
                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                }

                if (hit.collider.name == "more")
                {
                    Application.OpenURL("market://search?q=pub:RedCode+Games");
                }
                if (hit.collider.name == "rate")

                {
                    Application.OpenURL("market://details?id=com.redcode.view.autotukrickshaw");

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
        // Buttons without a SpriteRenderer are left untouched.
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
