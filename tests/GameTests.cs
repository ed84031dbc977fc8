/*
 * Plays the game through the Player helper, which loads the scene and carries out text commands
 * such as "press", "touch", "wait", "key" and "quit". Each test reads the state machine, the
 * panels, Data and the log afterward. Gameplay() starts from a running round. Load after quit
 * checks what the saved data carries into the next launch.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The game's jobs, through the player's scene and its commands.</summary>
public class GameTests : EngineTest
{
	/// <summary>
	/// A seat must hold exactly one person; Single fails otherwise.
	/// </summary>
	static string Seated(Transform seat) { return seat.GetComponentsInChildren<PersonController>().Single().name; }

	[Fact]
	public void HomeShowsTheHighScoreSavedBeforeEscapeQuit()
	{
		Player p = Load();
		Assert.Equal("MainMenu", State(p));
		Data.Instance.persistent.highScore = 42;
		// Escape quits, and the high score set just before must be saved by then.
		p.Do("key Escape");
		Assert.True(Engine.quitRequested);

		p = Load();
		// Scores show as four digits, so 42 becomes 0042.
		Assert.Contains("HomePanel  highScore: 0042", p.Screen());
		// The home screen's first show was the free ad; this one shows the banner.
		Assert.True(Logged("AdMob: banner shown"));
	}

	[Fact]
	public void CreditsOpenAndCloseAndTheTeamButtonOpensTheAddress()
	{
		Player p = Load();
		p.Do("press creditsButton");
		Assert.True(p.creditsPanel.isShown);
		Assert.False(p.homePanel.isShown);
		p.Do("press teamButton");
		Assert.True(Logged("Application: open http://www.studio.example"));
		p.Do("press closeButton");
		Assert.True(p.homePanel.isShown);
		Assert.False(p.creditsPanel.isShown);
	}

	[Fact]
	public void StartOpensTheDoorShowsTheTutorialThenGameplay()
	{
		Player p = Load();
		p.Do("press startButton");
		Assert.True(p.mainDoor.GetBool("DoorOpen"));
		// The tutorial panel shows after about a second, and Gameplay follows after about five
		// seconds in all.
		Assert.Equal("FTUE", State(p));
		p.Do("wait 1.1");
		Assert.True(p.ftuePanel.isShown);
		p.Do("wait 4");
		Assert.Equal("Gameplay", State(p));
		Assert.False(p.ftuePanel.isShown);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AClickOrTwoFingersSkipTheTutorial(bool twoFingers)
	{
		Player p = Load();
		p.Do("press startButton");
		if (twoFingers)
		{
			Input.touches = new[] { new Touch { position = new Vector2(100, 300) }, new Touch { position = new Vector2(620, 300) } };
			// Two fingers held for one frame of about 1/30 s are enough to skip.
			p.Do("wait 0.034");
		}
		else p.Do("click");
		Assert.Equal("Gameplay", State(p));
	}

	[Fact]
	public void GameplaySpawnsTwoDifferentPeople()
	{
		Player p = Gameplay();
		string left = Seated(p.personManager.leftCharacterPlaceHolder), right = Seated(p.personManager.rightCharacterPlaceHolder);
		Assert.NotEqual(left, right);
		Assert.Contains("seats: " + left + " | " + right, p.Screen());
		// Starting a round adds one to totalPlays.
		Assert.Equal(1, Data.Instance.persistent.totalPlays);
		Assert.True(p.gameplayPanel.isShown);
	}

	// The gaze has not drifted yet when play starts, so the first tap's kick alone lights its side.
	[Theory]
	[InlineData(100, 100, -1, "LeftDanger: 0.15  RightDanger: 0.00")]
	[InlineData(620, 100, 1, "LeftDanger: 0.00  RightDanger: 0.15")]
	public void ATouchPushesTheGazeToItsSide(int x, int y, int side, string glow)
	{
		Player p = Gameplay();
		Assert.Contains("LeftDanger: 0.00  RightDanger: 0.00", p.Screen());
		Assert.Contains(glow, p.Do("touch " + x + " " + y));
		// A touch half a second later adds the first point.
		Assert.Contains("score: 0001", p.Do("touch " + x + " " + y + " 0.5"));
		Assert.Equal(side, System.Math.Sign(p.mainCamera.position.x));
		int look = Animator.StringToHash(side < 0 ? "Base.LookLeft" : "Base.LookRight");
		Assert.Equal(look, ReferenceManager.eyeController.animator.GetCurrentAnimatorStateInfo(0).nameHash);
		Assert.Equal(look, ReferenceManager.playerAnimationController.animator.GetCurrentAnimatorStateInfo(0).nameHash);
	}

	[Fact]
	public void ScoreAndSweatRiseAtValleysThenANewHighScoreShowsOnGameOver()
	{
		Player p = Gameplay();
		p.Do("wait 3.5");
		// With no touch the gaze earns no points in 3.5 s. One push toward the left earns 2 and
		// raises sweat to 1.5.
		Assert.Equal(0, Data.Instance.runtime.score);

		p = Gameplay();
		p.Do("touch 100 640");
		p.Do("wait 3.5");
		Assert.Equal(2, Data.Instance.runtime.score);
		Assert.Contains("score: 0002", p.Screen());
		Assert.Equal(1.5f, p.sweatManager.sweatParticles[0].emissionRate);

		p.Do("wait 30");
		Assert.Equal("GameOver", State(p));
		Assert.Equal(Data.Instance.runtime.score, Data.Instance.persistent.highScore);
		Assert.True(p.gameoverPanel.highScore.activeInHierarchy);
		Assert.Equal("Score: 000" + Data.Instance.runtime.score, p.gameoverPanel.finalScore.text);
		// The sayings file stores line breaks as a literal backslash-n, so they are converted
		// before comparing.
		string[] sayings = File.ReadAllLines("Resources/RandomSayings.txt").Select(s => s.Replace("\\n", "\n")).ToArray();
		Assert.Contains(p.gameoverPanel.randomText.text, sayings);
	}

	[Theory]
	[InlineData("", false)]
	[InlineData("touch 100 640 1", true)]
	public void DriftingToAnEdgeEndsTheGameWithThatSidesPerson(string push, bool left)
	{
		Player p = Gameplay();
		// With no push the gaze drifts to the right edge; a push to the left ends on the left
		// side.
		p.Do(push);
		p.Do("wait 20");
		Assert.Equal("GameOver", State(p));
		Assert.Equal(left, p.mainCamera.position.x < 0);
		Transform seat = left ? p.personManager.leftCharacterPlaceHolder : p.personManager.rightCharacterPlaceHolder;
		string person = Seated(seat);
		Assert.True(Logged("Things Just Got Akward with " + person));
		Assert.True(Logged("Handheld: vibrate"));
		// Each of these audio calls must appear in the log, including the seated person's own
		// sound.
		foreach (string sound in new[] { "play GamePlay", "stop GamePlay", "play GameOver ", "play Awkward", "play GameOverMusic", "play " + person })
			Assert.True(Logged("AudioController: " + sound), sound);
		Assert.Contains("GameoverPanel  finalScore: Score: 000", p.Screen());
	}

	[Fact]
	public void PauseHoldsTheGameMuteSavesAndResumeGoesOn()
	{
		Player p = Gameplay();
		Data.Instance.persistent.highScore = 7;
		p.Do("press pauseButton");
		Assert.Contains("PausedPanel  highScore: 0007", p.Screen());
		Assert.True(p.pausedPanel.isShown);
		Assert.False(p.gameplayPanel.isShown);
		// While paused, 20 s do not end the round.
		p.Do("wait 20");
		Assert.Equal("Gameplay", State(p));

		p.Do("press muteButton");
		Assert.True(Data.Instance.persistent.muted);
		Assert.True(Logged("AudioController: global volume 0"));
		Assert.Contains("muted: Sound off", p.Screen());

		p.Do("press closeButton");
		Assert.True(p.gameplayPanel.isShown);
		p.Do("wait 20");
		Assert.Equal("GameOver", State(p));
		// After muting, the game-over sound plays at volume 0, and the muted flag survives quit
		// and reload.
		Assert.True(Logged("play GameOver at volume 0"));
		p.Do("quit");
		Load();
		Assert.True(Data.Instance.persistent.muted);
	}

	[Fact]
	public void TheMainMenuButtonLeavesAPausedGame()
	{
		Player p = Gameplay();
		p.Do("press pauseButton");
		p.Do("press mainMenuButton");
		Assert.Equal("MainMenu", State(p));
		Assert.True(p.homePanel.isShown);
		Assert.False(p.pausedPanel.isShown);
	}

	[Theory]
	[InlineData(0, "playAgainButton", "FTUE", true)]
	[InlineData(30, "playAgainButton", "Gameplay", false)]
	[InlineData(0, "closeButton", "MainMenu", true)]
	public void GameOverButtons(int score, string button, string next, bool showFTUE)
	{
		Player p = Gameplay();
		p.Do("wait 20");
		Data.Instance.runtime.score = score;
		p.Do("press " + button);
		Assert.Equal(next, State(p));
		Assert.Equal(showFTUE, Data.Instance.persistent.showFTUE);
		Assert.False(p.gameoverPanel.isShown);
	}
}
