using UnityEngine;

public class GameFailedScript2 : MonoBehaviour {

	/// <summary>
	/// Guards against several colliders of the player entering and failing the level repeatedly.
	/// </summary>
	bool isGameOver;
	// Use this for initialization
	void Start () {
		isGameOver = false;
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	void OnTriggerEnter(Collider other) {

		// Touching this trigger ends the level as failed.
		if(other.GetComponent<Collider>().tag.Equals("Player") && !isGameOver) {
			isGameOver = true;
			FindObjectOfType<GameplayScript>().ShowGameOver();
		}
	}
}
