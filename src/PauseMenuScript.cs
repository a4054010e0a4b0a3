using UnityEngine;

public class PauseMenuScript : MonoBehaviour {

	/// <summary>
	/// While true the level's countdown holds.
	/// </summary>
	public static bool isGamePaused;
}
