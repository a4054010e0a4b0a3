/*
 * Runs the mid-route passenger stop. Holding the Player-tagged bus in this trigger fills
 * parkingImage, then the buses are snapped here, the parking camera takes over and OpenGateButton
 * appears. Pressing it opens the doors and sends three Characters children along their splines,
 * and PassengerEndPosition raises the static PassengerCount for each arrival. At three the doors
 * close; three seconds later driving resumes, the selected bus's final-position object is enabled
 * and this stop destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParkingPositionScript : MonoBehaviour {

	bool isInParkingPosition;
	bool isReadyTostartParking;
	public Image parkingImage;
	public GameObject MainCamera;
	public GameObject ParkingCamera;
	public GameObject[] Buses;
	public GameObject Characters;
	public GameObject OpenGateButton;
	/// <summary>
	/// Static and shared with PassengerEndPosition; Start resets it to 0 on each scene load.
	/// </summary>
	public static int PassengerCount;
	bool isPassengerIsInTheBus;

	public GameObject bus1FinalPosition;
	public GameObject bus2FinalPosition;
	public GameObject bus3FinalPosition;
	public GameObject bus4FinalPosition;
	public GameObject bus5FinalPosition;

	public GameObject [] busanim;

	// Use this for initialization
	void Start () {
		PassengerCount = 0;
		isPassengerIsInTheBus = false;
		isInParkingPosition = false;
		isReadyTostartParking = false;
	}
	
	// Update is called once per frame
	void Update () {
		// fillAmount rises by deltaTime, taking about one second at timeScale 1. The else branch
		// runs once the bar is full, and isReadyTostartParking prevents a second activation.
		if(isInParkingPosition && parkingImage.fillAmount < 1
			&& !isReadyTostartParking) {
			parkingImage.fillAmount += Time.deltaTime;
		} else if(isInParkingPosition && !isReadyTostartParking) {
			ActivateParking();
		}

		// isPassengerIsInTheBus, set inside closegateanim, limits this to one call.
		if(PassengerCount == 3 && !isPassengerIsInTheBus) {
			closegateanim();
		}

	}


	void closegateanim()
	{
		foreach (GameObject bus in busanim)
		{
			bus.GetComponent<Animator>().SetBool("close", true);
			bus.GetComponent<Animator>().SetBool("open", false);
		}
		isPassengerIsInTheBus = true;
		// Waits 3 seconds of scaled time so the close animation can play before the cameras switch
		// back.
		Invoke("DriveBusAgain", 3f);
	}
	void DriveBusAgain() {
		foreach (GameObject bus in busanim)
		{
			bus.GetComponent<Animator>().SetBool("open", false);
			bus.GetComponent<Animator>().SetBool("close", true);
		}
		MainCamera.SetActive(true);
		ParkingCamera.SetActive(false);

		foreach (GameObject bus in Buses)
		{
			// Undoes the kinematic lock from ActivateParking so the buses respond to physics
			// again.
			bus.GetComponent<Rigidbody>().isKinematic = false;
		}


		// Values 1 to 5 enable the matching final-position object; any other value enables none.
		int currentBus = PlayerPrefs.GetInt("SelectedBus", 1);
		if(currentBus == 1){
			bus1FinalPosition.SetActive(true);
		}
		else if(currentBus == 2){
			bus2FinalPosition.SetActive(true);
		}
		else if(currentBus == 3){
			bus3FinalPosition.SetActive(true);
		}
		else if(currentBus == 4){
			bus4FinalPosition.SetActive(true);
		}
		else if(currentBus == 5){
			bus5FinalPosition.SetActive(true);
		}
		// Destroying this object removes its trigger, so driving back into the area cannot start
		// parking again.
		Destroy(gameObject);
	}

	void ActivateParking() {
		
		parkingImage.fillAmount = 0;
		isReadyTostartParking = true;

		foreach (GameObject bus in Buses)
		{

			// Only x and z come from this trigger, so each bus keeps its height; it then turns
			// kinematic so physics leaves it still while parked.
			bus.transform.position = new Vector3(transform.position.x, bus.transform.position.y, transform.position.z);
			bus.transform.rotation = transform.rotation;
			bus.GetComponent<Rigidbody>().isKinematic = true;
		}

		MainCamera.SetActive(false);
		ParkingCamera.SetActive(true);
		OpenGateButton.SetActive(true);
		transform.GetChild(0).gameObject.SetActive(false);
		
	}

	public void DoorOpenButtonClicked() {
		foreach (GameObject bus in busanim) {
			bus.GetComponent<Animator>().SetBool("open", true);
		}
		GameObject characters = transform.Find("Characters").gameObject;
		print("vv");
		// Expects the Characters child to hold at least three children, each with a splineMove and
		// an Animator.
		characters.transform.GetChild(0).GetComponent<SWS.splineMove>().enabled = true;
		characters.transform.GetChild(1).GetComponent<SWS.splineMove>().enabled = true;
		characters.transform.GetChild(2).GetComponent<SWS.splineMove>().enabled = true;

		characters.transform.GetChild(0).GetComponent<Animator>().SetBool("walk", true);
		characters.transform.GetChild(1).GetComponent<Animator>().SetBool("walk", true);
		characters.transform.GetChild(2).GetComponent<Animator>().SetBool("walk", true);

		OpenGateButton.SetActive(false);
	}

	void OnTriggerEnter(Collider other) {
		if(other.GetComponent<Collider>().tag.Equals("Player")) {
			isInParkingPosition = true;
			parkingImage.gameObject.SetActive(true);

			print("Enter" + isInParkingPosition);
		}
	}

	void OnTriggerExit(Collider other) {
		if(other.GetComponent<Collider>().tag.Equals("Player")) {
			isInParkingPosition = false;
			parkingImage.fillAmount = 0;
			parkingImage.gameObject.SetActive(false);

			print("exit" + isInParkingPosition);
		}
	}
}
