/*
 * Turns clicks on sprite buttons into game actions by raycasting from the UI camera each frame. On
 * press the hit button is tinted gray. On release it turns white again, and the collider's name
 * picks the action: cycling three cameras, opening the store page, pausing or resuming, or
 * reloading, leaving or advancing the level. Start restores normal time and prepares interstitial
 * ads, which several actions show.
 */
using UnityEngine;

public class ButtonsRaycasting : MonoBehaviour {

    Ray ray;
    RaycastHit hit;

    public Camera uicam;
    public GameObject cam1, cam2, cam3;

    private void Start()
    {
        // Time scale is global and survives scene loads, so a scene loaded while time was stopped
        // would otherwise stay frozen.
        Time.timeScale = 1;
        ChartboostSDK.Chartboost.cacheInterstitial(ChartboostSDK.CBLocation.Default);
        ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        Ads_Manager.ADMOB_INT_REQUEST();
    }

    void Update()
    {

        ray = uicam.ScreenPointToRay(Input.mousePosition);

        // Only the nearest collider under the pointer counts, and clicks that hit nothing do
        // nothing.
        if (Physics.Raycast(ray, out hit))
        {
            if (Input.GetMouseButtonUp(0))
            {
                // Release restores the tint first, so the button is white again before its action
                // runs or the scene changes.
                ButtonSelector(hit.collider.name, false);

                if (hit.collider.name == "camera")
                {

                    // Cycles cam1, cam2, cam3 and back to cam1. If none is active, the final
                    // branch switches cam1 on.
                    if (cam1.activeSelf)
                    {
                        cam1.SetActive(false);
                        cam2.SetActive(true);
                    }
                    else
                        if (cam2.activeSelf)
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


                if (hit.collider.name == "rate")
                {
                    Application.OpenURL("market://details?id=com.example.parkinggame");
                }



                // The pause, resume, restart, menu and next actions need a GAMEStates component on
                // this same object.
                if (hit.collider.name == "resume")
                {
                    AdController.initAdWithSectionId("YOUR_SECTION_ID", AdController.TYPE_DISPLAY);
                    AdController.loadAd();
                    GetComponent<GAMEStates>().ispause(false);
                    ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
                }

                if (hit.collider.name == "restart")
                {
                    Ads_Manager.ShowInterstitial();
                    GetComponent<GAMEStates>().resetvalue();
                    Application.LoadLevel(Application.loadedLevelName);
                }

                if (hit.collider.name == "menu")
                {

                    GetComponent<GAMEStates>().resetvalue();
                    Application.LoadLevel("MenuScene");
                    Ads_Manager.ShowInterstitial();

                }

                if (hit.collider.name == "pause")
                {

                    Ads_Manager.ShowInterstitial();
                    GetComponent<GAMEStates>().ispause(true);

                }

                if (hit.collider.name == "next")
                {
                    Ads_Manager.ShowInterstitial();
                    GetComponent<GAMEStates>().resetvalue();
                    // Loads the next scene in build order, e.g. index 3 leads to 4.
                    Application.LoadLevel(Application.loadedLevel + 1);
                }
            }

            if (Input.GetMouseButtonDown(0))
            {
                ButtonSelector(hit.collider.name, true);
            }


        }

    }

    /// <summary>
    /// Tints the first object found by the collider's name: gray on press, white on release.
    /// Objects without a SpriteRenderer are left alone.
    /// </summary>
    void ButtonSelector(string buttonName, bool pressed)
    {
        SpriteRenderer spri = GameObject.Find(buttonName).GetComponent<SpriteRenderer>();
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
