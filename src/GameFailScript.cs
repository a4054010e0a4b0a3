/*
 * Handles the fail dialog buttons; each first restores Time.timeScale to 1, which ShowGameOver had
 * lowered to 0.01.
 */
using UnityEngine;

using UnityEngine.Advertisements;
public class GameFailScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void RestartButtonClicked() {
		Time.timeScale = 1;
		// Reloads the scene that is currently loaded, so the same level restarts from its
		// beginning.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void HomeButtonClicked() {
		if (Advertisement.IsReady())
                    {
                        Advertisement.Show();
                    }
		Time.timeScale = 1;
		BGScript.BGG = true;
		Application.LoadLevel("MainMenu");
	}
}
