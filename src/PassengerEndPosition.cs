using UnityEngine;

public class PassengerEndPosition : MonoBehaviour {

	public GameObject cha;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each arriving passenger is counted once and hidden, and cha is shown in its place.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		if(other.GetComponent<Collider>().tag.Equals("passengers")) {
			ParkingPositionScript.PassengerCount ++;
			other.gameObject.SetActive(false);
			cha.SetActive(true);
		}
	}
}
