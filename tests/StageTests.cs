/*
 * Plays stage 1, reached from the title by ToStage1, through Play commands. The tests check the
 * round from first touch to the win or lose screen, the saved stars and unlocks, the pause
 * controls, the win panel's buttons and the stage's moving props. Each test starts on a fresh
 * PlayerPrefs file unless it seeds one, and a screen counts as shown when it sits at the origin.
 */
using UnityEngine;
using Xunit;

public class StageTests
{
	static readonly string[] ToStage1 = { "wait 3", "tap PlayButton", "tap Level1" };

	[Fact]
	public void AStageIsPlayedFromTheFirstTouchToTheWinPanel()
	{
		using var play = new Play();
		play.Run(ToStage1);
		// On a fresh save TapToStart is not active; after the win, which saves FirstTime 1,
		// replaying the stage shows it, as the end of this test checks.
		Assert.Null(Play.Find("TapToStart"));
		Assert.True(Play.Count("HitZone(Clone)") > 0);
		Assert.False(Play.Find<GameManager>("GameManager").gameStarted);
		Star lastStar = Play.Find<Star>("ProgressStar3");

		// The first swipe starts the round and hides the tutorial, and at least 100 hit zones
		// exist by the time the command returns.
		play.Run("swipe 1 -4 1 4");
		Assert.Null(Play.Find("Tutorial"));
		Assert.True(Play.Find<GameManager>("GameManager").gameStarted);
		Assert.True(Play.Count("HitZone(Clone)") >= 100);
		Assert.InRange(Play.Find("SpawnBar").transform.localScale.x, 0, 0.9f);
		Assert.True(Play.Find("CollecterBar").transform.localScale.x > 0);
		Assert.True(Play.Find("ProgressBar").transform.localScale.x > 0);

		string printed = play.Run("wait 15");
		Assert.True(Play.Find<Collecter>("Collecter").goalDone);
		Assert.InRange(Play.Find("CollecterLid").transform.rotation.eulerAngles.z, 0, 1);
		Assert.True(lastStar.shown && lastStar.star.activeSelf);
		// Count(printed, part) counts whole trimmed lines, so exactly five Tick lines and three
		// StarHit lines must appear in these 15 seconds.
		Assert.Equal(5, Play.Count(printed, "sound: Tick(Clone)"));
		Assert.Null(Play.Find("DoneTimer(Clone)"));
		Assert.Null(Play.Find("Interface"));
		Assert.Equal(new Vector3(0, 0, 0), Play.Find("WinScreen").transform.position);
		Assert.Equal(3, Play.Count(printed, "sound: StarHit(Clone)"));
		Assert.Equal("message3stars", Play.Find<SpriteRenderer>("WinMessage").sprite.name);
		Assert.Equal(new Vector3(1, 1, 1), Play.Find("WinMenu").transform.localScale);
		// A three-star win on stage 1 saves "3,0" stars, opens stage 2 both in Levels and as
		// NewLevelUnlocked, and sets FirstTime to 1.
		Assert.Equal("3,0", PlayerPrefs.GetString("Stars"));
		Assert.Equal("1,1", PlayerPrefs.GetString("Levels"));
		Assert.Equal(2, PlayerPrefs.GetInt("NewLevelUnlocked"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstTime"));

		play.Run("tap WinMenu", "tap Level1");
		Assert.NotNull(Play.Find("TapToStart"));
		Assert.Null(Play.Find("Tutorial"));
	}

	// Stars come at 40, 70 and 95 percent; two stars or more unlock the next stage; the best stars are kept.
	[Theory]
	[InlineData(30, 0, "1,0", "1,0", "message1star")]
	[InlineData(17, 0, "2,0", "1,1", "message2stars")]
	[InlineData(30, 3, "3,0", "1,0", "message1star")]
	public void AWinSavesTheBestStarsAndUnlocksAtTwoStars(int partsToCollect, int savedStars, string stars, string levels, string message)
	{
		using var play = new Play(Play.Text("Stars", savedStars + ",0"), Play.Text("Levels", "1,0"), Play.Int("FirstTime", 1));
		play.Run(ToStage1);
		// This is set after the stage loads and before TapToStart is tapped: with 30 parts the
		// round ends on one star, with 17 on two, and a saved 3 outlives a later one-star win.
		Play.Find<Collecter>("Collecter").partsToColl = partsToCollect;
		play.Run("tap TapToStart", "wait 15");
		Assert.Equal(message, Play.Find<SpriteRenderer>("WinMessage").sprite.name);
		Assert.Equal(stars, PlayerPrefs.GetString("Stars"));
		Assert.Equal(levels, PlayerPrefs.GetString("Levels"));
	}

	[Fact]
	public void ALineAcrossTheCandiesPathLosesTheRound()
	{
		using var play = new Play();
		play.Run(ToStage1);
		// A lost round leaves WinScreen at y 20, saves no star and leaves FirstTime at 0.
		play.Run("swipe -3 1 3 1", "wait 15");
		Assert.Equal(new Vector3(0, 0, 0), Play.Find("LoseScreen").transform.position);
		Assert.Equal(new Vector3(0, 20, 0), Play.Find("WinScreen").transform.position);
		Assert.Equal("0,0", PlayerPrefs.GetString("Stars"));
		Assert.Equal(0, PlayerPrefs.GetInt("FirstTime"));
	}

	[Fact]
	public void PauseFreezesTimeCloseResumesMenuAndRestartLeave()
	{
		using var play = new Play();
		play.Run(ToStage1);
		Assert.Contains("scene: Level1", play.Run("tap RestartButton"));
		Assert.Contains("scene: Level1", play.Run("tap PauseButton", "wait 4", "tap PauseRestart"));
		Assert.Contains("scene: LevelSelect", play.Run("tap PauseButton", "wait 4", "tap PauseMenu"));
		// LoadScene never touches the static Time.timeScale, so leaving through the pause menu
		// must itself put it back to 1.
		Assert.Equal(1, Time.timeScale);

		play.Run("tap Level1", "tap PlayArea", "wait 3");
		Assert.NotNull(Play.Find("DoneTimer(Clone)"));
		// With timeScale 0, Host.Frame's deltaTime is the step times 0, so ten paused seconds add
		// nothing to Time.time and gameDone stays false.
		play.Run("tap PauseButton", "wait 10");
		Assert.Equal(0, Time.timeScale);
		Assert.Null(Play.Find("Interface"));
		Assert.Equal(new Vector3(0, 0, 0), Play.Find("PauseScreen").transform.position);
		Assert.False(Play.Find<GameManager>("GameManager").gameDone);

		play.Run("tap PauseClose");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Play.Find("Interface"));
		play.Run("key escape");
		Assert.Equal(0, Time.timeScale);
		play.Run("key escape");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Play.Find<GameManager>("GameManager").gameDone);
		play.Run("wait 1");
		Assert.True(Play.Find<GameManager>("GameManager").gameDone);
	}

	[Fact]
	public void WinPanelSharesRatesRestartsAndGoesToTheMenu()
	{
		using var play = new Play();
		play.Run(ToStage1);
		play.Run("tap PlayArea", "wait 15");
		// Each win-panel button's result shows as an open: line, which the stub's
		// Application.OpenURL prints.
		Assert.Contains("open: mailto:?subject=Candy%20game&body=I%20just%20played%20level%201%20", play.Run("tap WinShare"));
		Assert.Contains("open: market://details?id=com.example.candygame", play.Run("tap WinRate"));
		Assert.Contains("scene: Level1", play.Run("tap WinRestart"));
		play.Run("tap PlayArea", "wait 15");
		Assert.Contains("scene: LevelSelect", play.Run("tap WinMenu"));
	}

	[Fact]
	public void TheStagesMovingPartsMove()
	{
		using var play = new Play();
		play.Run(ToStage1);
		Vector3 tile = Play.Find("Tile").transform.position, pushed = Play.Find("PushedTile").transform.position;
		float fan = Play.Find("Fan").transform.rotation.eulerAngles.z, cloud = Play.Find("Cloud").transform.position.x;
		play.Run("wait 0.5");
		Assert.NotEqual(tile, Play.Find("Tile").transform.position);
		Assert.InRange(Play.Find("Tile").transform.position.x, -4, -2);
		Assert.NotEqual(pushed, Play.Find("PushedTile").transform.position);
		Assert.InRange(Play.Find("PushedTile").transform.position.x, 1.9f, 4.1f);
		Assert.NotEqual(fan, Play.Find("Fan").transform.rotation.eulerAngles.z);
		// Host's StepPhysics pushes bodies that overlap the fan's collider by this -10 along world
		// x.
		Assert.Equal(-10, Play.Find<AreaEffector2D>("Fan").forceMagnitude);
		foreach (string name in new[] { "Magnet", "SecondMagnet" })
		{
			float magnet = Play.Find(name).transform.rotation.eulerAngles.z;
			// eulerAngles runs from 0 to 360, so a tilt within 21 degrees either way reads as at
			// most 21 or at least 339.
			Assert.True(magnet <= 21 || magnet >= 339);
		}
		Assert.True(Play.Find("Spring").transform.localPosition.y >= 0.75f);
		Assert.True(Play.Find<SpringJoint2D>("Spring").enabled);
		Assert.InRange(Play.Find("Teleport").transform.localScale.x, 1, 1.2f);
		Assert.True(Play.Find("Cloud").transform.position.x > cloud);
		Assert.True(Play.Find<SpriteRenderer>("Glow").color.a > 0);
		Assert.Equal(new Vector3(4.8f, 8, -1), Play.Find("PauseButton").transform.position);
	}
}
