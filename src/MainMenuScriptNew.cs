/*
 * Runs the main menu. It initializes Unity Ads and shows a rate prompt every third launch until
 * the player likes the game. It stores the chosen mode before loading the next scene, and opens an
 * exit dialog from the Back key or the Quit button. Dialogs open and close by setting Show and
 * Close on their animators, while MainMenuButtons is hidden and then restored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class MainMenuScriptNew : MonoBehaviour {

	public GameObject MainMenuButtons;
	public  GameObject RateUsDialog;
	public GameObject ExitDialog;
	public GameObject[] Exitanim;
	public GameObject[] Objanim;
	// Use this for initialization
	void Start () {
		Time.timeScale = 1;

		Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID",false);
		RateUsDialog.SetActive(false);
		ExitDialog.SetActive(false);
		MainMenuButtons.SetActive(true);

		// ShowRateDialog defaults to 1 and goes up on every Start, so the prompt appears on the
		// 3rd, 6th and 9th launches while AlreadyRated stays 0.
		int showRateTimes = PlayerPrefs.GetInt("ShowRateDialog", 1);
		int AlreadyRated = PlayerPrefs.GetInt("AlreadyRated");
		if(AlreadyRated==0)
		{
			if(showRateTimes % 3 == 0) {
			ShowRateDialog();
			}
		}
		showRateTimes ++;
		PlayerPrefs.SetInt("ShowRateDialog", showRateTimes);
	}

	public void FreeModeButtonClicked() {
		// ModeSelection 0 marks free mode and goes straight to environment selection;
		// PlayButtonClicked stores 1 and goes to level selection.
		PlayerPrefs.SetInt("ModeSelection", 0);
		Application.LoadLevel("Environment Selection");
	}

	public void PlayButtonClicked() {
		PlayerPrefs.SetInt("ModeSelection", 1);
		Application.LoadLevel("LevelSelection");
	}
	// Update is called once per frame
	void Update () {
		// Escape maps to the Android back button, so pressing it opens the exit dialog.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			ShowExitDialog();
		}
	}

	public void ShowRateDialog() {
		RateUsDialog.SetActive(true);
		MainMenuButtons.SetActive(false);
	}

	public void LikeButtonClicked() {
		// Setting AlreadyRated to 1 stops the prompt from showing on later launches.
		PlayerPrefs.SetInt("AlreadyRated", 1);
		RateUsDialog.SetActive(false);
		foreach(GameObject obj in Objanim)
		{
			obj.GetComponent<Animator>().SetBool("Close",true);
		}
		MainMenuButtons.SetActive(true);
		Application.OpenURL("market://details?id=com.example.busparkinggame");

	}

	public void LaterButtonClicked() {
		foreach(GameObject obj in Objanim)
		{
			obj.GetComponent<Animator>().SetBool("Close",true);
		}
		MainMenuButtons.SetActive(true);
	}

	public void ShowExitDialog() {
		// Plays a Unity ad first if one is ready. Whether or not it shows, the exit panel's
		// animators get Show true and Close false.
		if (Advertisement.IsReady())
             {
                Advertisement.Show();
				foreach(GameObject obj in Exitanim)
				{
					obj.GetComponent<Animator>().SetBool("Show",true);
					obj.GetComponent<Animator>().SetBool("Close",false);
				}
             }
			 else
			 {
				 foreach(GameObject obj in Exitanim)
				{
					obj.GetComponent<Animator>().SetBool("Show",true);
					obj.GetComponent<Animator>().SetBool("Close",false);
				}
			 }
		foreach(GameObject obj in Exitanim)
		{
			obj.GetComponent<Animator>().SetBool("Show",true);
			obj.GetComponent<Animator>().SetBool("Close",false);
		}
		MainMenuButtons.SetActive(false);
		ExitDialog.SetActive(true);
	}

	public void YesButtonClicked() {
		Application.Quit();
	}

	public void NoButtonClicked() {
		// Swaps the animator flags to play the close animation and brings back the menu buttons;
		// YesButtonClicked quits the app instead.
		foreach(GameObject obj in Exitanim)
		{
			obj.GetComponent<Animator>().SetBool("Close",true);
			obj.GetComponent<Animator>().SetBool("Show",false);
		}
		MainMenuButtons.SetActive(true);
		
	}

	public void QuitButtonClicked() {
		ShowExitDialog();
	}

	public void MoreAppsButtonClicked() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");


	}
}
