using UnityEngine;

public class BGScript : MonoBehaviour {

	/// <summary>
	/// Set when the player returns to the main menu.
	/// </summary>
	public static bool BGG;
}
