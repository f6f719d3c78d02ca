/*
 * Plays a round and pauses and resumes it by Escape, the on-screen buttons and the Start, Fire1,
 * Menu and Home inputs, checking every side of the pause at once through AssertPaused. It also
 * checks that quitting goes back to the title with time scale and audio restored, and that pausing
 * is ignored once the bomb has exploded.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 21: pause.
public class PauseTests : PlayedRoundTest
{
	/// <summary>
	/// One pause state covers the Manager flag, a time scale of exactly 0 or 1, the global audio
	/// pause, the pause camera object, all three round cameras and the player's music; the check
	/// fails if any one of them disagrees.
	/// </summary>
	void AssertPaused(bool paused)
	{
		Assert.Equal(paused, Manager.gamePaused);
		Assert.Equal(paused ? 0f : 1f, Time.timeScale);
		Assert.Equal(paused, AudioListener.pause);
		Assert.Equal(paused, pauseCam.activeSelf);
		Assert.Equal(!paused, manager.gameCamera.enabled && manager.miniMapCamera.enabled && manager.uiCamera.enabled);
		Assert.Equal(!paused, player.audio.isPlaying);   // the music
	}

	[Fact]
	public void PauseFreezesTheRoundResumeRestoresItAndQuitLoadsTheTitle()
	{
		GlobalManager.difficultyLevel = 2;
		GlobalManager.entry3Attempts = 4;
		LoadRound();
		// With difficulty 2 and entry3Attempts at 4, the StartEntry_2 event is expected to log the
		// attempt as 5.
		Assert.Equal("5", Logged("StartEntry_2")["Entry Attempt"]);   // the round's entry's attempts
		Host.RunSeconds(3);
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		AssertPaused(true);
		Assert.Equal(resume.GetComponent<UIButton>().hover, resume.GetComponent<UISprite>().color);   // resume is selected
		float time = Timer.time;
		Host.RunSeconds(2);
		Assert.Equal(time, Timer.time);

		Host.UIPress(resume, true);
		AssertPaused(false);
		Host.RunSeconds(1);
		Assert.InRange(Timer.time, time + 0.9f, time + 1.1f);

		Host.UIPress(pauseButton, true);
		AssertPaused(true);
		Host.Pause(true);   // the app goes to the background
		Assert.Equal("0", Logged("PauseDuringGame")["Switches Pulled"]);
		// The elapsed time is taken as a string before quitting because logged event parameters
		// are compared as strings.
		string elapsed = Timer.time.ToString();
		Host.UIClick(quit);
		Host.Frame();
		Assert.Equal("TitleScreen", Host.MissingScene);
		Assert.Equal(elapsed, Logged("QuitRound")["Time Elapsed"]);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(AudioListener.pause);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void KeysPauseAndQuitAndNothingPausesOnceTheEndingBegins()
	{
		baseTime = 1;                   // the bomb goes at 11 s
		LoadRound();
		Host.PressButton("Start");
		Host.RunFrames(2);
		AssertPaused(true);
		Host.PressButton("Start");
		Host.RunFrames(2);
		AssertPaused(false);
		Host.PressButton("Start");
		Host.RunFrames(2);
		Host.PressButton("Fire1");      // Fire1 takes the selected resume button
		Host.RunFrames(2);
		AssertPaused(false);
		Assert.Null(Host.MissingScene);
		Assert.True(Host.RunUntil(() => Timer.exploded, 12));
		Host.Frame();
		Host.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(Manager.gamePaused);
		Assert.Equal(1f, Time.timeScale);
		Host.PressKey(KeyCode.Escape);  // a second Escape would quit a paused round
		Host.Frame();
		Assert.Null(Host.MissingScene);

		LoadRound();
		Host.PressKey(KeyCode.Menu);
		Host.Frame();
		AssertPaused(true);
		Host.PressKey(KeyCode.Home);    // Home while paused leaves the game
		Host.Frame();
		Assert.True(Host.HasQuit);
		Assert.Empty(Host.Errors);
	}
}
