/*
 * Keeps the pause state in a static flag that Update turns into time scale and audio volume each
 * frame. isfailed and isfinish start a frame counter, and after 120 frames the failed or complete
 * panel is shown and the game pauses. Escape toggles the pause panel unless a result panel is
 * showing.
 */
using UnityEngine;

public class GAMEStates : MonoBehaviour {

	public GameObject failed ;
	public GameObject pause ;
	public GameObject complete ;
	public GameObject butttons ;
	public GameObject loading ;
	/// <summary>
	/// Static, so other scripts share the value; resetvalue clears it.
	/// </summary>
	public static bool ispauseActive;
	bool isfail;
	bool iscom;
	int counter1;
	// Use this for initialization
	void Start () {

		counter1 = 0;
	
	}
	
	// Update is called once per frame
	void Update () {

		// 0 means idle; isfailed or isfinish set it to 1, and it counts up to 120 frames (about 2
		// seconds at 60 fps).
		if (counter1 > 0) {
		
			counter1 ++;
		
			if (counter1 == 120) {

				counter1 = 0;


				ispauseActive = true;
				if(isfail)
				{
					failed.SetActive(true);

				}

				if(iscom)
				{
					complete.SetActive(true);
			
				}
			}
		}
		if (ispauseActive) {
			
			
			
			Time.timeScale = 0;
			AudioListener.volume=0;
		} else {
			
			AudioListener.volume=1;
			
		
			Time.timeScale = 1;
		}

		if (Input.GetKeyDown (KeyCode.Escape))

		{

			// Once a result panel is showing, Escape does nothing.
			if(failed.activeSelf==false && complete.activeSelf==false)
			{
				// Visible buttons mean play is running, so Escape pauses; otherwise it resumes.
				if(butttons.activeSelf)
				{

					ispause(true);

				}
				else
					
				{
					
					ispause(false);
					
				}
			
			}
		}

		
	}
	
	public void ispause (bool paused)
	{
		if (paused) {
		
			butttons.SetActive (false);
			pause.SetActive(true);
			ispauseActive=true;
			
		} else {
			butttons.SetActive (true);
			pause.SetActive(false);
			ispauseActive=false;
		}
		
		
	}
	public void isfailed ()
	{
		// While a result is pending the counter is nonzero, so a second isfailed or isfinish call
		// is ignored.
		if (counter1 == 0) {
			butttons.SetActive (false);
			counter1 = 1;
			isfail = true;
		}


	}

	public void isfinish ()
	{
		if (counter1 == 0) {
		
			if(Application.loadedLevelName!="Level10")
			{
				// Stores the highest loaded level index under opl, skipping Level10; GetInt gives
				// 0 when the key is absent.
				if(PlayerPrefs.GetInt("opl")<Application.loadedLevel)
				{
					PlayerPrefs.SetInt("opl",Application.loadedLevel);
			
				}
			}
			counter1=1;
			
			iscom = true;
			butttons.SetActive (false);
		
		}


	}

	public void resetvalue ()
	{
		ispauseActive = false;
		loading.SetActive (true);
	}
	
}
