using UnityEngine;

public class PassengerEndPositionFinalPosition : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		// Counts toward the final stop; three arrivals complete the level.
		if(other.GetComponent<Collider>().tag.Equals("passengers")) {
			FinalPositionScript.PassengerCount ++;
			other.gameObject.SetActive(false);
		}
	}
}
