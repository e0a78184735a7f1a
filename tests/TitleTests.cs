/*
 * Drives the title screen through the Play harness and checks what it prints and where its objects
 * end up. The first test checks the intro state after three seconds: the lid is open, the Play
 * button has arrived, music is playing and an ad is loaded. It then tilts the device and checks
 * that candies drift. The other tests cover the Play button's order of sounds before the map
 * loads, muting that carries into a stage, and the exit panel opened by Escape, which can be
 * closed or used to quit.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void TitleOpensTheLidBringsInPlayRainsCandiesAndStartsMusicAndAds()
	{
		using var play = new Play();
		string printed = play.Run("wait 3");
		Assert.Contains("sound: MainMusic", printed);
		// A rotation past 100 degrees means the lid has swung open.
		Assert.True(Play.Find("Lid").transform.rotation.eulerAngles.z > 100);
		Assert.Equal(new Vector3(0, -1, 0), Play.Find("PlayButton").transform.position);
		Assert.InRange(Play.Find("Title").transform.position.y, 4.1f, 4.9f);
		Assert.True(Play.Find<AdManager>("AdManager").interstitial.IsLoaded());

		play.Run("tilt 0.5", "wait 2");
		float[] drift = Host.ActiveObjects().Where(o => o.name == "Candy(Clone)").Select(o => o.GetComponent<Rigidbody2D>().velocity.x).ToArray();
		// A positive tilt must push every candy right or not at all, and at least one must be
		// moving faster than 0.5.
		Assert.True(drift.Length > 0 && drift.All(x => x >= 0) && drift.Max() > 0.5f);
		Assert.InRange(Play.Find("Title").transform.rotation.eulerAngles.z, 9, 10.1f);

		play.Run("tap PlayButton", "tap BackButton", "wait 1");
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		// Going back to the title must not duplicate the ad manager or the music player.
		Assert.Equal(1, Play.Count("AdManager"));
		Assert.Equal(1, Play.Count("MainMusic"));
	}

	[Fact]
	public void PlayPulsesTheButtonClosesTheLidAndLoadsTheMap()
	{
		using var play = new Play();
		string printed = play.Run("wait 3", "tap PlayButton");
		int click = printed.IndexOf("sound: ButtonClick"), lid = printed.IndexOf("sound: LidClose"), map = printed.IndexOf("scene: LevelSelect");
		// IndexOf gives -1 when a marker is missing. With click at 0 or more and click before lid
		// before map, all three must be printed, in that order.
		Assert.True(click >= 0 && click < lid && lid < map);
	}

	[Fact]
	public void SoundButtonMutesAndUnmutesOnTheTitleAndInAStage()
	{
		using var play = new Play();
		play.Run("wait 3", "tap SoundButton");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal("soundOff", Play.Find<SpriteRenderer>("SoundButton").sprite.name);
		Assert.Equal(0, Play.Find<AudioSource>("MainMusic").volume);

		// Unmuting prints no sound line.
		Assert.DoesNotContain("sound:", play.Run("tap SoundButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal("soundOn", Play.Find<SpriteRenderer>("SoundButton").sprite.name);
		Assert.Equal(1, Play.Find<AudioSource>("MainMusic").volume);

		// The muted setting also works from inside a stage.
		play.Run("tap PlayButton", "tap Level1", "tap SoundButton");
		Assert.Equal(0, PlayerPrefs.GetInt("SoundOn"));
		Assert.Equal("soundOff", Play.Find<SpriteRenderer>("SoundButton").sprite.name);
	}

	[Fact]
	public void EscapeBringsTheExitPanelNoOrEscapeHidesItYesQuits()
	{
		using var play = new Play();
		play.Run("wait 3", "key escape", "wait 1");
		Assert.Equal(new Vector3(0, 0, 0), Play.Find("ExitPanel").transform.position);
		Assert.Equal(new Vector3(0, -12, 0), Play.Find("PlayButton").transform.position);
		// The 2 is the number of decimal places to compare.
		Assert.Equal(8, Play.Find("Title").transform.position.y, 2);

		play.Run("tap NoButton", "wait 1");
		Assert.Equal(new Vector3(0, 20, 0), Play.Find("ExitPanel").transform.position);
		Assert.Equal(new Vector3(0, -1, 0), Play.Find("PlayButton").transform.position);
		Assert.InRange(Play.Find("Title").transform.position.y, 4.1f, 4.9f);

		// A second Escape closes the panel just as No does.
		play.Run("key escape", "wait 1", "key escape", "wait 1");
		Assert.Equal(new Vector3(0, 20, 0), Play.Find("ExitPanel").transform.position);
		Assert.Equal(new Vector3(0, -1, 0), Play.Find("PlayButton").transform.position);

		Assert.Contains("quit", play.Run("key escape", "wait 1", "tap YesButton"));
		Assert.True(Host.quit);
	}
}
