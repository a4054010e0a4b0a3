/*
 * Plays Level scenes through host commands and checks the objects, PlayerPrefs and printed lines
 * that the level scripts leave. The tests cover the objective dialog against the Controls setting,
 * the countdown and its pause, parking and boarding at the first stop, unloading at the final
 * stop, the fail zone, and the end dialogs' buttons. Objects are found only while active, so a
 * shared name such as ParkingPosition means the copy the game currently shows.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest {

	/// <summary>
	/// Parks at the first stop (1.2 seconds inside it), boards all three passengers and waits until
	/// the bus has driven on, which leaves the final stop shown.
	/// </summary>
	static readonly string[] FirstStop = { "click ObjectiveDialog OkButtonClicked", "enter ParkingPosition Bus", "wait 1.2",
		"click ParkingPosition DoorOpenButtonClicked", "enter BusDoor Passenger1", "enter BusDoor Passenger2", "enter BusDoor Passenger3", "wait 3.2" };

	int Count(string line) {
		return Regex.Matches(screen.ToString(), line).Count;
	}

	[Fact]
	public void ObjectiveDialogShowsTheControlsThatControlsSays() {
		// Controls 1 expects buttons 1 and 2, Controls 2 expects button 3 alone, and Controls 3
		// expects none, each after a fresh load of Level1.
		foreach ((int control, bool[] shown) in new[] { (1, new[] { true, true, false }), (2, new[] { false, false, true }), (3, new[] { false, false, false }) }) {
			PlayerPrefs.SetInt("Controls", control);
			Do("load Level1", "wait 1");
			Assert.False(Shown("GameButton1") || Shown("GameButton2") || Shown("GameButton3"));
			// Before OK the time text is still empty; the OK click's own frame already shows 0 :
			// 59.
			Assert.Equal("", GameObject.Find("TimeText").GetComponent<Text>().text);
			Do("click ObjectiveDialog OkButtonClicked");
			Assert.Equal(shown, new[] { Shown("GameButton1"), Shown("GameButton2"), Shown("GameButton3") });
			Assert.True(Flag("ObjectiveDialog", "Close"));
			Assert.Equal("0 : 59", GameObject.Find("TimeText").GetComponent<Text>().text);
		}
	}

	[Fact]
	public void CountdownHoldsWhilePausedAndFailsOnceAtZero() {
		// Two seconds (60 frames) after OK the clock reads 0 : 57, and 150 frames with the pause
		// flag set leave it there.
		Do("load Level1", "click ObjectiveDialog OkButtonClicked", "wait 2");
		Text time = GameObject.Find("TimeText").GetComponent<Text>();
		Assert.Equal("0 : 57", time.text);
		PauseMenuScript.isGamePaused = true;
		Do("wait 5");
		PauseMenuScript.isGamePaused = false;
		Assert.Equal("0 : 57", time.text);
		// 57 more seconds reach 0 : 05 without failing. One more second ends the time, and 100
		// further seconds check that the sound and the ad come only once, with timeScale left at
		// 0.01.
		Do("wait 57");
		Assert.Contains("TimeText: 0 : 05\n", screen.ToString());
		Assert.False(Shown("GameFailDialog"));
		Do("wait 1", "wait 100");
		Assert.True(Shown("GameFailDialog") && Flag("GameFailDialog", "Show"));
		Assert.Equal(1, Count("LevelFailSound plays"));
		Assert.Equal(1, Count("AdMob interstitial shown"));
		Assert.Equal(0.01f, Time.timeScale);
	}

	[Fact]
	public void FirstStopParksBoardsAndDrivesOn() {
		PlayerPrefs.SetInt("SelectedBus", 2);
		// Leaving the stop before 1.2 seconds have passed empties the parking image's fill. Named
		// is used because that image is hidden.
		Do("load Level1", "click ObjectiveDialog OkButtonClicked", "enter ParkingPosition Bus", "wait 0.5", "exit ParkingPosition Bus");
		Assert.Equal(0, Engine.Named("ParkingImage").GetComponent<Image>().fillAmount);
		Do("enter ParkingPosition Bus", "wait 0.5");
		Assert.False(Shown("ParkingCamera"));
		// After 1.2 seconds inside, bus 2 parks on its stop at x = 20, z = 50. It keeps its own y
		// of 1.5 and takes the stop's rotation.
		Do("wait 0.7");
		Transform stop = GameObject.Find("ParkingPosition").transform, bus = GameObject.Find("Bus").transform;
		Assert.Equal((20f, 1.5f, 50f), (bus.position.x, bus.position.y, bus.position.z));
		Assert.Equal(stop.rotation, bus.rotation);
		Assert.True(bus.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Shown("ParkingCamera") && Shown("OpenGateButton") && !Shown("MainCamera"));
		Do("click ParkingPosition DoorOpenButtonClicked");
		Assert.True(Flag("Bus", "open") && Flag("Passenger3", "walk"));
		Assert.True(GameObject.Find("Passenger1").GetComponent<SWS.splineMove>().enabled);
		// Three boardings and 2.9 seconds close the door and seat the passengers; the final stop
		// shows only 0.2 seconds later.
		Do("enter BusDoor Passenger1", "enter BusDoor Passenger2", "enter BusDoor Passenger3", "wait 2.9");
		Assert.True(Flag("Bus", "close") && Shown("SeatedPassengers") && !Shown("Passenger1"));
		Assert.False(Shown("FinalPosition"));
		Do("wait 0.2");
		Assert.Equal(20, GameObject.Find("FinalPosition").transform.position.x);
		Assert.False(Shown("ParkingPosition"));
		Assert.False(bus.GetComponent<Rigidbody>().isKinematic);
		Assert.True(Shown("MainCamera") && !Shown("ParkingCamera"));
	}

	[Fact]
	public void FinalStopCompletesTheLevel() {
		PlayerPrefs.SetInt("CurrentLevel", 2);
		PlayerPrefs.SetInt("totalLevels", 2);
		// With CurrentLevel equal to totalLevels, the win unlocks level 3. AdCallCV 1 gives the
		// AdMob ad and becomes 2.
		PlayerPrefs.SetInt("AdCallCV", 1);
		Do("load Level2");
		Do(FirstStop);
		Do("enter FinalPosition Bus", "wait 1.2");
		Transform final = GameObject.Find("FinalPosition").transform, bus = GameObject.Find("Bus").transform;
		Assert.Equal((final.position.x, final.position.z), (bus.position.x, bus.position.z));
		// The door opens between 2.4 and 2.7 seconds after the bus enters the final, which the
		// wait 3 in the replay covers.
		Do("wait 1.2");
		Assert.True(Shown("ParkingCamera") && !Flag("Bus", "open"));
		Do("wait 0.3");
		Assert.True(Flag("Bus", "open") && Flag("Passenger1", "walk"));
		Do("enter ExitPoint Passenger1", "enter ExitPoint Passenger2", "enter ExitPoint Passenger3");
		Assert.True(Shown("GameCompleteDialog") && Flag("GameCompleteDialog", "Show"));
		Assert.Equal((3, 2000, 2), (PlayerPrefs.GetInt("totalLevels"), PlayerPrefs.GetInt("UserCash"), PlayerPrefs.GetInt("AdCallCV")));
		Assert.Contains("AdMob interstitial shown", screen.ToString());
		Assert.Equal(1, Time.timeScale);
		Do("wait 0.7");
		Assert.Equal(0, Time.timeScale);

		// A lower level replayed unlocks nothing; an even count shows Chartboost.
		Time.timeScale = 1;
		PlayerPrefs.SetInt("CurrentLevel", 1);
		Do("load Level1");
		Do(FirstStop);
		Do("enter FinalPosition Bus", "wait 3", "enter ExitPoint Passenger1", "enter ExitPoint Passenger2", "enter ExitPoint Passenger3");
		// UserCash rises from 2000 to 3000 with this Level1 win.
		Assert.Equal((3, 3000, 3), (PlayerPrefs.GetInt("totalLevels"), PlayerPrefs.GetInt("UserCash"), PlayerPrefs.GetInt("AdCallCV")));
		Assert.Contains("Chartboost interstitial shown", screen.ToString());
	}

	[Fact]
	public void FailZoneFailsTheLevelOnce() {
		Do("load Level1", "enter FailZone Passenger1");
		Assert.False(Shown("GameFailDialog"));
		Do("enter FailZone Bus", "exit FailZone Bus", "enter FailZone Bus");
		Assert.True(Shown("GameFailDialog"));
		Assert.Equal(1, Count("LevelFailSound plays"));
	}

	[Fact]
	public void CompleteDialogButtons() {
		PlayerPrefs.SetInt("CurrentLevel", 9);
		Do("load Level9");
		// ShowGameComplete is called directly with no frame. From Level9, Next loads Level10, sets
		// CurrentLevel 10 and restores timeScale 1; from level 10, Next returns to MainMenu.
		Object.FindObjectOfType<GameplayScript>().ShowGameComplete();
		Do("wait 1", "click GameCompleteDialog NextButtonClicked");
		Assert.Equal(("Level10", 10, 1f), (Application.loadedLevelName, PlayerPrefs.GetInt("CurrentLevel"), Time.timeScale));
		PlayerPrefs.SetInt("CurrentLevel", 10);
		Object.FindObjectOfType<GameplayScript>().ShowGameComplete();
		Do("click GameCompleteDialog NextButtonClicked");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		BGScript.BGG = false;
		Do("load Level1");
		Object.FindObjectOfType<GameplayScript>().ShowGameComplete();
		Do("wait 1", "click GameCompleteDialog HomeButtonClicked");
		Assert.Equal(("MainMenu", 1f, true), (Application.loadedLevelName, Time.timeScale, BGScript.BGG));
	}

	[Fact]
	public void FailDialogButtons() {
		Do("load Level5");
		Object.FindObjectOfType<GameplayScript>().ShowGameOver();
		// Restart rebuilds the same scene, so Scene Level5 loaded is printed twice.
		Do("click GameFailDialog RestartButtonClicked");
		Assert.Equal(("Level5", 1f), (Application.loadedLevelName, Time.timeScale));
		Assert.Equal(2, Count("Scene Level5 loaded"));
		BGScript.BGG = false;
		Object.FindObjectOfType<GameplayScript>().ShowGameOver();
		Do("click GameFailDialog HomeButtonClicked");
		Assert.Equal(("MainMenu", true), (Application.loadedLevelName, BGScript.BGG));
	}
}
