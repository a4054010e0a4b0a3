/*
 * Drives one gameplay level. It spawns the level prefab and enables the parking target for the bus
 * stored in SelectedBus. The countdown runs once ObjectiveDialogScript sets isGameStarted. The
 * level ends through ShowGameOver, on timer expiry or from a trigger script, or through
 * ShowGameComplete, called by FinalPositionScript. The static isGameStarted and isGameComplete
 * flags are shared with other scripts, and the end screens slow or stop Time.timeScale, which the
 * dialog buttons set back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using EVP;
using ChartboostSDK;
public class GameplayScript : MonoBehaviour {

	public GameObject[] GameButtons;
	public static bool isGameStarted;
	public static bool isGameComplete;
	public GameObject[] failanim;
	public GameObject[] companim;
	public Text TimeText;
	public float LevelTime;
	public GameObject ssound;
	float currentTime;
	public Transform posfr4,posfrb4,posflb4,posfr2,posfrb2,posflb2,posfr5,posfrb5,posflb5;

	public GameObject GameCompleteDialog;
	public GameObject GameFailDialog;

	public GameObject bus1parkingpos;
	public GameObject bus2parkingpos;
	public GameObject bus3parkingpos;
	public GameObject bus4parkingpos;
	public GameObject bus5parkingpos;

	int currentBus = 1;

	void Awake(){

		Instantiate(Resources.Load("LEVELS 10", typeof(GameObject)));
		Debug.Log(FindObjectOfType<VehicleManager>().defaultVehicle);

	}
	// Use this for initialization
	void Start () {

		// SelectedBus values 1 to 5 each enable one parking target; any other value enables none.
		currentBus = PlayerPrefs.GetInt("SelectedBus", 1);
		if(currentBus == 1){
		bus1parkingpos.SetActive(true);
		}
		else if(currentBus == 2){
		bus2parkingpos.SetActive(true);
		}
		else if(currentBus == 3){
		bus3parkingpos.SetActive(true);
		}
		else if(currentBus == 4){
		bus4parkingpos.SetActive(true);
		}
		else if(currentBus == 5){
		bus5parkingpos.SetActive(true);
		}

		isGameStarted = false;
		isGameComplete = false;

		HideGameButtons();
		currentTime = LevelTime;
		Chartboost.cacheInterstitial(CBLocation.GameOver);
	}

	public void HideGameButtons() {
		foreach (GameObject button in GameButtons) {
			button.SetActive(false);
		}
	}

	public void ShowGameButtons() {
		foreach (GameObject button in GameButtons) {
			button.SetActive(true);
		}
		// Controls 1 hides button 2, Controls 2 hides buttons 0 and 1, and Controls 3 hides all
		// three; other values leave every button shown. This needs GameButtons to have at least
		// three entries.
		int control = PlayerPrefs.GetInt("Controls", 1);
		if(control==1)
		{
			GameButtons[2].SetActive(false);
		}
		else if(control==2)
		{
			GameButtons[1].SetActive(false);
			GameButtons[0].SetActive(false);
		}
		else if(control==3)
		{
			GameButtons[1].SetActive(false);
			GameButtons[0].SetActive(false);
			GameButtons[2].SetActive(false);
		}
	}

	// Update is called once per frame
	void Update () {
		// The timer only runs while the level is started and unpaused. Once it reaches 0 the
		// second branch ends the level, and isGameComplete keeps it from calling ShowGameOver
		// again.
		if(isGameStarted && currentTime>0f && !PauseMenuScript.isGamePaused) {
			currentTime -= Time.deltaTime;

			TimeText.text = ToMinuteSeconds(currentTime);
		} else if(isGameStarted && !isGameComplete && currentTime <= 0 && !PauseMenuScript.isGamePaused){
			isGameComplete = true;
			ShowGameOver();
		}
		// For buses 2, 4 and 5, posfrb and posflb copy posfr's rotation every frame.
		if(currentBus == 2)
		{
			posfrb2.transform.rotation = posfr2.transform.rotation;
			posflb2.transform.rotation = posfr2.transform.rotation;
		}
		if(currentBus == 4)
		{
			posfrb4.transform.rotation = posfr4.transform.rotation;
			posflb4.transform.rotation = posfr4.transform.rotation;
		}
		if(currentBus == 5)
		{
			posfrb5.transform.rotation = posfr5.transform.rotation;
			posflb5.transform.rotation = posfr5.transform.rotation;
		}
	}

	public void ShowGameOver() {
		GameObject.Find("LevelFailSound").GetComponent<AudioSource>().Play();
		isGameComplete = true;
		HideGameButtons();
		GameFailDialog.SetActive(true);
		foreach(GameObject obj in failanim)
		{
			obj.GetComponent<Animator>().SetBool("Show",true);
		}

		// A timeScale of 0.01 leaves the fail animations barely moving; GameFailScript sets it
		// back to 1 before leaving.
		Time.timeScale = 0.01f;
		print("GameOver");
		FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
	}

	public void ShowGameComplete() {
		GameObject.Find("LevelCompleteSound").GetComponent<AudioSource>().Play();
		int totalLevels = PlayerPrefs.GetInt("totalLevels", 1);
		int currentLevel = PlayerPrefs.GetInt("CurrentLevel", 1);

		// Unlocks the next level only when the level just beaten is the highest unlocked one. With
		// totalLevels 3, finishing Level3 stores 4, while finishing Level2 changes nothing.
		if(currentLevel == totalLevels) {
			totalLevels ++;
			PlayerPrefs.SetInt("totalLevels",totalLevels);
		}

		ssound.SetActive(false);
		isGameComplete = true;
		HideGameButtons();
		GameCompleteDialog.SetActive(true);
		foreach(GameObject obj in companim)
		{
			obj.GetComponent<Animator>().SetBool("Show",true);
		}

		// Invoke runs on scaled time, so the complete dialog gets 0.7 seconds before time()
		// freezes the game with timeScale 0.
		Invoke("time",0.7f);



		int adCallCv = PlayerPrefs.GetInt("AdCallCV", 0);


		// AdCallCV alternates providers. A value of 0 shows Chartboost and stores 1, and the next
		// completion shows the GoogleMobileAdsDemoScript interstitial and stores 2.
		if(adCallCv % 2 == 0)
		{
			print("Call to chartboost ad");
			Chartboost.showInterstitial(CBLocation.GameOver);
		}
		else
		{
			print("Call to Admob Ad");
			FindObjectOfType<GoogleMobileAdsDemoScript>().ShowInterstitial();
		}
		adCallCv ++;
		PlayerPrefs.SetInt("AdCallCV", adCallCv);

		// The reward is the level number times 1000, so Level7 adds 7000; scenes outside Level1 to
		// Level10 add nothing.
		if(Application.loadedLevelName == "Level1") {
			AddCash(1000);
		} else if(Application.loadedLevelName == "Level2") {
			AddCash(2000);
		} else if(Application.loadedLevelName == "Level3") {
			AddCash(3000);
		} else if(Application.loadedLevelName == "Level4") {
			AddCash(4000);
		} else if(Application.loadedLevelName == "Level5") {
			AddCash(5000);
		}else if(Application.loadedLevelName == "Level6") {
			AddCash(6000);
		}else if(Application.loadedLevelName == "Level7") {
			AddCash(7000);
		}else if(Application.loadedLevelName == "Level8") {
			AddCash(8000);
		}else if(Application.loadedLevelName == "Level9") {
			AddCash(9000);
		}else if(Application.loadedLevelName == "Level10") {
			AddCash(10000);
		}


	}


	public void time()
	{
		Time.timeScale = 0;
	}
	private void AddCash(int cashWin) {
		// UserCash reads as 0 when it has never been saved.
		int cash = PlayerPrefs.GetInt("UserCash");
		cash += cashWin;


		PlayerPrefs.SetInt("UserCash", cash);
	}

	string ToMinuteSeconds(float time) {
		// The float is truncated before dividing. For example, 125.7 becomes 125, giving 2 minutes
		// and 5 seconds, shown as "2 : 05".
		int minutes = (int)time/60;
		int seconds = (int)time%60;

		if(seconds < 10)
			return minutes + " : 0" + seconds;
		return minutes + " : " + seconds;
	}
}
