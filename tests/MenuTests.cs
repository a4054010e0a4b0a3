/*
 * Runs the MainMenu and LevelSelection scenes through host commands. The tests check the rate
 * prompt's schedule, the menu and exit dialog buttons, the image cycle, the camera's easing
 * between mounts, and the level buttons against totalLevels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {

	[Fact]
	public void RatePromptShowsEveryThirdVisitUntilLiked() {
		// Each load counts as a visit: the prompt stays hidden on the first two and shows on the
		// third, hiding the menu buttons.
		Do("load MainMenu", "load MainMenu");
		Assert.False(Shown("RateUsDialog"));
		Do("load MainMenu");
		Assert.True(Shown("RateUsDialog"));
		Assert.False(Shown("MainMenuButtons"));
		Do("click MainMenu LaterButtonClicked");
		Assert.True(Flag("RateUsDialog", "Close"));
		Assert.True(Shown("MainMenuButtons"));
		// After Later, three more visits bring the prompt back. Like stores AlreadyRated 1, and
		// the three visits after that show nothing.
		Do("load MainMenu", "load MainMenu", "load MainMenu", "click MainMenu LikeButtonClicked");
		Assert.Equal(1, PlayerPrefs.GetInt("AlreadyRated"));
		Assert.Contains("Open market://details?id=", screen.ToString());
		Do("load MainMenu", "load MainMenu", "load MainMenu");
		Assert.False(Shown("RateUsDialog"));
	}

	[Fact]
	public void MenuButtonsAndExitDialog() {
		Do("load MainMenu", "key Escape");
		Assert.True(Shown("ExitDialog") && Flag("ExitDialog", "Show"));
		Assert.False(Shown("MainMenuButtons"));
		Do("click MainMenu NoButtonClicked");
		Assert.True(Flag("ExitDialog", "Close") && Shown("MainMenuButtons"));
		Do("click MainMenu MoreAppsButtonClicked");
		Assert.Contains("Open https://play.google.com/store/apps/developer", screen.ToString());
		Do("click MainMenu PlayButtonClicked");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("ModeSelection"));
		Do("load MainMenu", "click MainMenu FreeModeButtonClicked");
		Assert.Equal("Environment Selection", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("ModeSelection", 1));
		Do("load MainMenu", "click MainMenu YesButtonClicked");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ImagesCycleOneAtATime() {
		Do("load MainMenu", "wait 3");
		for (int i = 0; i < 5; i++) {
			// Image1 shows alone after 3 seconds, and every 6 seconds the next image takes over,
			// wrapping after four. So the fifth check, i = 4, expects Image1 again.
			Assert.Equal(new[] { i % 4 + 1 }, Enumerable.Range(1, 4).Where(n => Shown("Image" + n)));
			Do("wait 6");
		}
	}

	[Fact]
	public void CameraEasesTowardItsMount() {
		Do("load MainMenu");
		Transform cam = GameObject.Find("MainCamera").transform;
		// After the load's one frame the camera is at y 1 on its way to Mount1's 10, which it
		// reaches within 3 seconds (90 frames).
		Assert.Equal(1, cam.position.y, 3);
		Do("wait 3");
		Assert.Equal(10, cam.position.y, 2);
		Do("click MainCamera setMount Mount2", "wait 3");
		Assert.Equal(30, cam.position.x, 2);
		Assert.Equal(0.7071, cam.rotation.y, 3);
	}

	[Fact]
	public void LevelSelection() {
		PlayerPrefs.SetInt("totalLevels", 3);
		Do("load LevelSelection");
		// With totalLevels 3, locks 4 to 10 show. Button index 4 picks level 5, and the loading
		// image, the ad and the BusSelection load follow in that order.
		Assert.Equal(new[] { 4, 5, 6, 7, 8, 9, 10 }, Enumerable.Range(1, 10).Where(n => Shown("Lock" + n)));
		Do("click LevelSelection LevelButtonClicked 4");
		Assert.Equal(5, PlayerPrefs.GetInt("CurrentLevel"));
		Assert.Contains("Loading Image on\nAdMob interstitial shown\nScene BusSelection loaded", screen.ToString());
		BGScript.BGG = false;
		Do("load LevelSelection", "click LevelSelection BackButtonClicked");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(BGScript.BGG);
		Do("load LevelSelection", "click LevelSelectionScroll LevelButtonClicked 1");
		Assert.Equal("Environment Selection", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
	}
}
