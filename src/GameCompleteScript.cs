/*
 * Handles the level-complete dialog buttons, each restoring Time.timeScale to 1, which
 * ShowGameComplete had frozen at 0, before loading another scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class GameCompleteScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void NextButtonClicked() {
		Time.timeScale = 1;
		// Advances CurrentLevel and loads the matching LevelN scene. After Level10 the stored
		// value becomes 11 and MainMenu loads instead.
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1) ;

		currentLevel ++;
		PlayerPrefs.SetInt("CurrentLevel", currentLevel);

		if(currentLevel <= 10) {
			Application.LoadLevel("Level" + currentLevel);	
		} else {
			Application.LoadLevel("MainMenu");
		}
	}

	public void HomeButtonClicked() {
		// Shows a Unity ad if one is ready, then sets the static BGScript.BGG flag before loading
		// MainMenu.
		if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
		Time.timeScale = 1;
		BGScript.BGG = true;
		Application.LoadLevel("MainMenu");
	}

}
