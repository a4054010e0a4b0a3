/*
 * Runs the final parking stop. While the Player-tagged bus stays in this trigger, parkingImage
 * fills over about a second of game time. Then the buses are snapped here, the cameras swap and
 * the doors open by themselves after 1.5 seconds. Each passenger reaching
 * PassengerEndPositionFinalPosition raises the static PassengerCount, and at three the level is
 * reported complete to GameplayScript once.
 */
using UnityEngine;
using UnityEngine.UI;

public class FinalPositionScript : MonoBehaviour {

	bool isInParkingPosition;
	bool isReadyTostartParking;
	public Image parkingImage;
	public GameObject MainCamera;
	public GameObject ParkingCamera;
	public GameObject[] Buses;
	/// <summary>
	/// Static, so it is shared by every instance and incremented by
	/// PassengerEndPositionFinalPosition; Start resets it to 0 on each scene load.
	/// </summary>
	public static int PassengerCount;
	bool isPassengerIsInTheBus;
	public GameObject Characters;
	public GameObject[] busanim;

	// Use this for initialization
	void Start () {
		PassengerCount = 0;
		isPassengerIsInTheBus = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update () {
		// fillAmount grows by deltaTime, so at timeScale 1 the bar takes about one second to reach
		// 1, and leaving the trigger resets it. isReadyTostartParking keeps the parking sequence
		// from running twice.
		if(isInParkingPosition && parkingImage.fillAmount < 1
			&& !isReadyTostartParking) {
			parkingImage.fillAmount += Time.deltaTime;
		} else if(isInParkingPosition && !isReadyTostartParking) {
			ActivateParking();
		}

		// isPassengerIsInTheBus limits this so ShowGameComplete fires only on the first frame the
		// count equals 3.
		if(PassengerCount == 3 && !isPassengerIsInTheBus) {
			DriveBusAgain();
		}

	}

	void DriveBusAgain() {
		isPassengerIsInTheBus = true;

		FindObjectOfType<GameplayScript>().ShowGameComplete();
	}

	void ActivateParking() {

		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;

		foreach (GameObject bus in Buses)
		{

			// Only x and z come from this trigger, so each bus keeps its own height; it then turns
			// kinematic so physics does not move it while parked.
			bus.transform.position = new Vector3(transform.position.x, bus.transform.position.y, transform.position.z);
			bus.transform.rotation = transform.rotation;
			bus.GetComponent<Rigidbody>().isKinematic = true;
		}

		MainCamera.SetActive(false);
		ParkingCamera.SetActive(true);
		transform.GetChild(0).gameObject.SetActive(false);
		// Opens the doors on its own after 1.5 seconds of scaled time, with no button press
		// needed.
		Invoke("DoorOpenButtonClicked",1.5f);

	}
	public void DoorOpenButtonClicked() {
		foreach (GameObject bus in busanim) {
			bus.GetComponent<Animator>().SetBool("close", false);
			bus.GetComponent<Animator>().SetBool("open", true);
		}
		Characters.SetActive(true);

		GameObject characters = transform.Find("Characters").gameObject;

		characters.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
		characters.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
		characters.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;

		characters.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
		characters.transform.GetChild(1).GetComponent<Animator>().SetBool("walk", true);
		characters.transform.GetChild(2).GetComponent<Animator>().SetBool("walk", true);
	}

	void OnTriggerEnter(Collider other) {
		if(other.GetComponent<Collider>().tag.Equals("Player")) {
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive(true);
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.GetComponent<Collider>().tag.Equals("Player")) {
			isInParkingPosition = false;
			parkingImage.fillAmount = 0;
			parkingImage.gameObject.SetActive(false);
		}
	}
}
