/*
 * Runs the title and level-select scenes through Play commands on a PlayerPrefs file seeded per
 * test, then checks the saved prefs, which stage objects are active, candy scale, lid angle and
 * the camera's x. Play.Run fails a test on any printed error. Play.Find uses GameObject.Find, so a
 * null result means the object is inactive or gone.
 */
using UnityEngine;
using Xunit;

public class MapTests
{
	static float CameraX => Camera.main.transform.position.x;

	[Fact]
	public void MapGrowsAShorterSaveShowsStarsAndClosesLockedStages()
	{
		using var play = new Play(Play.Int("TotalLevels", 1), Play.Text("Levels", "1"), Play.Text("Stars", "2"),
			Play.Int("HasLevelUnlocked", 0), Play.Int("LastPlayedLevel", 1));
		play.Run("wait 3", "tap PlayButton");
		// A one-stage save is widened to two: TotalLevels 1 becomes 2 and each list gets a
		// trailing 0, so "1" becomes "1,0" and "2" becomes "2,0".
		Assert.Equal(2, PlayerPrefs.GetInt("TotalLevels"));
		Assert.Equal("1,0", PlayerPrefs.GetString("Levels"));
		Assert.Equal("2,0", PlayerPrefs.GetString("Stars"));
		// With two stars saved, the second star object is active and the third is not.
		Assert.NotNull(Play.Find("Level1Star2"));
		Assert.Null(Play.Find("Level1Star3"));
		Assert.Equal(new Vector3(0, 0, 0), Play.Find("Level2Candy").transform.localScale);
		Assert.Equal(0, Play.Find("Level2Lid").transform.rotation.eulerAngles.z, 2);
		Assert.Equal(0, CameraX);
	}

	[Fact]
	public void MapGoesToANewUnlockOnceAndShowsTheOtherOpenStagesOpen()
	{
		using var play = new Play(Play.Int("TotalLevels", 2), Play.Text("Levels", "1,1"), Play.Text("Stars", "3,0"),
			Play.Int("HasLevelUnlocked", 1), Play.Int("NewLevelUnlocked", 2), Play.Int("LastPlayedLevel", 1));
		Host.LoadScene("LevelSelect");
		// The scene left stage 1 closed; an open stage shows open however the scene left it.
		Play.Find<CandyLevel>("Level1Candy").SetOut();
		Play.Find<CapacLevel>("Level1Lid").SetClosed();
		string printed = play.Run("wait 3");
		Assert.Equal(new Vector3(1, 1, 1), Play.Find("Level1Candy").transform.localScale);
		// Precision 1 rounds both values to one decimal before comparing, so the lid must sit at
		// 100 degrees.
		Assert.Equal(100, Play.Find("Level1Lid").transform.rotation.eulerAngles.z, 1);
		Assert.Equal(8, CameraX);
		Assert.Contains("sound: LidOpen", printed);
		Assert.True(Play.Find("Level2Lid").transform.rotation.eulerAngles.z > 90);
		Assert.Equal(new Vector3(1, 1, 1), Play.Find("Level2Candy").transform.localScale);
		Assert.Equal(0, PlayerPrefs.GetInt("HasLevelUnlocked"));

		// Once: after a restart the map goes to the last played stage, and stage 2 is still open.
		play.Restart();
		printed = play.Run("wait 3", "tap PlayButton");
		// Only output from the map's load onward is searched; if that scene line is missing,
		// IndexOf gives -1 and Substring throws.
		Assert.DoesNotContain("sound: LidOpen", printed.Substring(printed.IndexOf("scene: LevelSelect")));
		Assert.Equal(0, CameraX);
		Assert.Equal(new Vector3(1, 1, 1), Play.Find("Level2Candy").transform.localScale);
	}

	[Fact]
	public void SwipeScrollsTheMapWithMomentumHeldBetweenItsEnds()
	{
		using var play = new Play(Play.Text("Levels", "1,1"), Play.Int("HasLevelUnlocked", 0), Play.Int("LastPlayedLevel", 1));
		play.Run("wait 3", "tap PlayButton", "swipe 1 0 0 0");
		// After one short swipe the camera is between 1.5 and 8; two long swipes each way must
		// stop it exactly at 8, then at 0.
		Assert.InRange(CameraX, 1.5f, 8);
		play.Run("swipe 3 0 -3 0", "swipe 3 0 -3 0");
		Assert.Equal(8, CameraX);
		play.Run("swipe -3 0 3 0", "swipe -3 0 3 0");
		Assert.Equal(0, CameraX);
	}

	[Fact]
	public void AMoveOfTwentyPixelsOrLessIsATap()
	{
		using var play = new Play();
		string printed = play.Run("wait 3", "tap PlayButton", "wait 2", "swipe 0 0 -0.5 0");
		Assert.DoesNotContain("scene: Level1", printed);
		Assert.NotEqual(0, CameraX);
		play.Run("swipe -3 0 3 0");
		Assert.Contains("scene: Level1", play.Run("swipe 0 0 -0.38 0"));
	}

	[Fact]
	public void ATapOpensAnOpenStageNotALockedOneAndBackReturnsToTheTitle()
	{
		using var play = new Play();
		string printed = play.Run("wait 3", "tap PlayButton", "wait 2", "tap Level2");
		Assert.DoesNotContain("sound: ButtonClick", printed.Substring(printed.IndexOf("scene: LevelSelect")));
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Contains("scene: TitleScreen", play.Run("tap BackButton"));
		printed = play.Run("wait 3", "tap PlayButton", "tap Level1");
		// Carriage returns are stripped so that the click line directly followed by the scene line
		// matches whatever newline the StringWriter writes.
		Assert.Contains("sound: ButtonClick\nscene: Level1", printed.Replace("\r", ""));
	}
}
