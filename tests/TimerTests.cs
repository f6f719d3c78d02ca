/*
 * Builds the level scene through a registered Level builder, with the global objects made once in
 * the constructor, and gives round tests helpers to load it, read logged analytics events and
 * count objects by name prefix. Fields such as baseTime, extraTime, fakeMobile and extra are read
 * when the scene is built, so a test sets them before LoadRound. TimerTests plays a whole round
 * with the watch to check the countdown, the timed effects, the explosion, the results and the
 * return to the title, and checks that the countdown stays hidden without the watch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;
using Object = UnityEngine.Object;

// The level scene as far as the round's scripts look it up (Manager, Init, Timer, camera, HUD, core, FX),
// shared by the tests of JOBS.md 20-23 and 27. The global objects are built first and kept.
public abstract class PlayedRoundTest : GameTest
{
	/// <summary>
	/// These are filled each time BuildLevel runs, so after a reload they point at the newest
	/// copies.
	/// </summary>
	protected GameObject managerObj, player, cam, curtain, timerObj, itemCount, noise, ui, doorPrompt, mobilePrompt,
		coreSpin, coreAmb, glow, message, pauseCam, resume, quit, pauseButton;
	protected Manager manager;
	protected Timer timer;
	protected UILabel timerText;
	protected float baseTime = 100, extraTime = 10;
	protected bool fakeMobile;
	protected Action extra;
	/// <summary>
	/// Clips of 200, 2 and 5 seconds. The long one serves as music for the player and both core
	/// sounds, boom for the explosion and cool for the core's cooldown.
	/// </summary>
	protected readonly AudioClip music = Host.MakeClip("music", 200), boom = Host.MakeClip("boom", 2), cool = Host.MakeClip("cool", 5);

	protected PlayedRoundTest()
	{
		Host.Build(() => BuildGlobalObjects());
		Host.RegisterScene("Level", BuildLevel);
	}

	/// <summary>
	/// One frame after loading lets the scene's components start before the test reads them.
	/// </summary>
	protected void LoadRound() { Host.LoadScene("Level"); Host.Frame(); }

	protected static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected static AudioSource Sound(GameObject go, AudioClip clip)
	{
		AudioSource a = go.AddComponent<AudioSource>();
		a.clip = clip;
		return a;
	}

	// The parameters of the last analytics event of that name.
	protected static Dictionary<string, string> Logged(string analyticsEvent) { return FlurryAndroid.Events.Last(e => e.Key == analyticsEvent).Value; }

	/// <summary>
	/// Counts the GameObjects whose name starts with prefix, which is how the tests count spawned
	/// effects.
	/// </summary>
	protected static int Named(string prefix) { return Object.FindObjectsOfType(typeof(GameObject)).Count(o => o.name.StartsWith(prefix)); }

	GameObject Prompt(string name, bool mobile)
	{
		GameObject p = Obj(name);
		p.AddComponent<UILabel>();
		// Each prompt is its own button and pops in from 90 degrees about x through the tween that
		// ResetNGUIAnimation is given.
		p.AddComponent<PromptDisplay>().buttonRef = p.AddComponent<UIButton>();
		p.AddComponent<PromptPlatformCheck>().isMobilePrompt = mobile;
		TweenRotation pop = p.AddComponent<TweenRotation>();
		pop.from = new Vector3(90, 0, 0);
		p.AddComponent<ResetNGUIAnimation>().tweenRef = pop;
		return p;
	}

	void BuildLevel()
	{
		managerObj = Obj("_Manager");
		Init init = managerObj.AddComponent<Init>();
		init.BSOD = Obj("BSOD");
		init.useFakeMobile = fakeMobile;
		PromptInit prompts = managerObj.AddComponent<PromptInit>();
		// One desktop prompt serves for both door and item, and one mobile prompt likewise;
		// PromptPlatformCheck marks which is which.
		prompts.doorPrompt = prompts.itemPrompt = doorPrompt = Prompt("DoorPrompt", false);
		prompts.doorPromptMobile = prompts.itemPromptMobile = mobilePrompt = Prompt("DoorPromptMobile", true);
		prompts.desktopPrompts = new List<GameObject> { doorPrompt };
		prompts.mobilePrompts = new List<GameObject> { mobilePrompt };
		managerObj.AddComponent<GlobalTintManager>().warningColor = Color.red;
		manager = managerObj.AddComponent<Manager>();
		// The round starts with one repair item.
		manager.defenseItemsStart = 1;
		manager.explosionSFX = boom;

		cam = Obj("Main Camera", null, "MainCamera");
		manager.gameCamera = cam.AddComponent<Camera>();
		Sound(cam, null);
		cam.AddComponent<CameraShake>();
		cam.AddComponent<MusicManager>();
		manager.miniMapCamera = Obj("MinimapCamera").AddComponent<Camera>();
		manager.uiCamera = Obj("UICamera").AddComponent<Camera>();
		curtain = Obj("Curtain", null, "Curtain");
		curtain.AddComponent<MeshRenderer>();
		curtain.AddComponent<CurtainRendererManager>();
		noise = Obj("ScreenNoise");
		noise.AddComponent<MeshRenderer>();

		ui = Obj("UI");
		manager.UIContainerRef = ui;
		manager.UIGroups = new List<GameObject> { ui };
		Obj("PartProgress", Obj("PartBG", ui), "PartProgress").AddComponent<UILabel>().gameObject.AddComponent<RepairItemTextFlash>();
		GameObject countBG = Obj("ItemCountBG", ui);
		countBG.AddComponent<UISprite>();
		countBG.AddComponent<RepairItemBGFlash>().colorToUse = Color.red;
		itemCount = Obj("ItemCount", countBG, "ItemCount");
		itemCount.AddComponent<UILabel>();
		RepairItemTextFlash flash = itemCount.AddComponent<RepairItemTextFlash>();
		flash.useColor = Color.red;
		flash.collectedColor = Color.green;
		message = Obj("MessageDisplay", ui);
		MessageDisplay md = message.AddComponent<MessageDisplay>();
		md.messageObj = Obj("Message", message);
		md.textRef = md.messageObj.AddComponent<UILabel>();
		GameObject toxic = Obj("ToxicCounter", ui);
		ToxicCounter tc = toxic.AddComponent<ToxicCounter>();
		tc.toxicCounterRef = Obj("ToxicPanel", toxic);
		tc.textRef = tc.toxicCounterRef.AddComponent<UILabel>();

		// Resume and Quit sit under the pause camera object, so they show only with it. The
		// PauseButton in the HUD has pauseGame set, and Resume's Pause does not set it.
		pauseCam = manager.pauseCamera = Obj("PauseCamera");
		manager.pauseMobile = Obj("PauseMobile", pauseCam);
		manager.pauseConsole = Obj("PauseConsole", pauseCam);
		resume = manager.pauseResumeButton = Obj("Resume", pauseCam);
		resume.AddComponent<UISprite>();
		resume.AddComponent<UIButton>();
		resume.AddComponent<Pause>();
		quit = Obj("Quit", pauseCam);
		quit.AddComponent<Quit>();
		pauseButton = Obj("PauseButton", ui);
		pauseButton.AddComponent<Pause>().pauseGame = true;

		player = Obj("Player", null, "Player");
		player.AddComponent<exSprite>();
		player.AddComponent<exSpriteAnimation>();
		player.AddComponent<PlayerController>();
		Sound(player, music).volume = 0.8f;
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>();

		GameObject timerBack = Obj("TimerBack");
		// The timer and its backing start with renderers off; the watch test expects both on after
		// a second and the plain test expects both still off.
		timerBack.AddComponent<MeshRenderer>().enabled = false;
		timerObj = Obj("Timer", timerBack);
		timerObj.AddComponent<MeshRenderer>().enabled = false;
		timer = timerObj.AddComponent<Timer>();
		// With the defaults the bomb goes at 100 + 10 = 110 s, the value the watch test reads from
		// Timer.timeTillDetonate.
		timer.baseTimeAllowed = baseTime;
		timer.variableTimeAllowed = extraTime;
		timer.timerBG = Obj("TimerBG", timerBack);
		timer.timerText = timerText = Obj("TimerText", timerBack).AddComponent<UILabel>();

		Obj("Core", Obj("CoreContainer")).AddComponent<CoreSpinner>();
		coreSpin = Obj("CoreSpinSound");
		Sound(coreSpin, music);
		coreSpin.AddComponent<CoreSpinSound>();
		coreAmb = Obj("CoreAmbiance");
		Sound(coreAmb, music);
		coreAmb.AddComponent<CoreAmbiance>().coolDownSound = cool;
		glow = Obj("CoreGlow");
		glow.AddComponent<MeshRenderer>();
		CoreGlow cg = glow.AddComponent<CoreGlow>();
		cg.startColor = Color.green;
		cg.endColor = Color.red;
		manager.coreAudioSources = new[] { coreAmb, coreSpin };
		manager.coreGlowObjects = new[] { glow };

		FXSpawner fx = Obj("FXSpawner").AddComponent<FXSpawner>();
		fx.FXSpawnCount = 3;
		fx.possibleFX = new[] { Host.MakePrefab("FX", p => p.AddComponent<MeshRenderer>()) };
		fx.ceilingRubbleFX = Host.MakePrefab("Rubble", p => {
			p.AddComponent<MeshRenderer>();
			p.AddComponent<exSpriteAnimation>();
			p.AddComponent<AudioSource>();
			p.AddComponent<CeilingRubbleFX>();
		});
		// The FXSpawner-tagged node carries a box, scaled 20 by 2 by 2 and raised to y 5.
		GameObject node = Obj("FXNode", null, "FXSpawner");
		node.AddComponent<FXSpawnNode>();
		node.AddComponent<BoxCollider>();
		node.transform.position = new Vector3(0, 5, 0);
		node.transform.localScale = new Vector3(20, 2, 2);
		// Runs last, so a test's own objects are added after the whole level.
		if (extra != null) extra();
	}
}

// JOBS.md 20: timer and detonation.
public class TimerTests : PlayedRoundTest
{
	[Fact]
	public void WatchCountsDownEffectsFireOnceAndTheBombEndsTheRoundShowingTheTimeHad()
	{
		GlobalManager.itemIsEquipped[(int)itemEnum.Watch] = true;
		LoadRound();
		Host.RunSeconds(1);
		Assert.True(timerObj.renderer.enabled && timerObj.transform.parent.gameObject.renderer.enabled);
		Assert.StartsWith("01:38", timerText.text);   // counts the 100 s guaranteed, not the 110 s to the bomb
		Assert.Equal(110f, Timer.timeTillDetonate);

		Assert.True(Host.RunUntil(() => Named("FX(Clone)") > 0, 15));   // sticky FX from 10 s
		Assert.InRange(Timer.time, 10f, 13f);
		Assert.True(Host.RunUntil(() => Named("Fart") > 0, 60));         // ceiling rubble and rumble from 60 s
		Assert.InRange(Timer.time, 60f, 60.1f);
		Host.Frame();
		Assert.NotEqual(Vector3.zero, cam.transform.eulerAngles);
		Host.RunUntil(() => Timer.time > 75, 20);
		Assert.Equal(Color.red, timerText.color);                       // under 30 s left
		Assert.Contains(Object.FindObjectsOfType(typeof(GameObject)).Cast<GameObject>(), o => o.name.StartsWith("Fart") && o.transform.position.y == 9);   // rubble falls above the player
		Assert.True(Host.RunUntil(() => Shader.GetGlobalColor("_GlobalTint") == new Color(0.4f, 0.4f, 0.4f, 1), 20));
		Assert.InRange(Timer.time, 90f, 90.1f);                          // lights flicker from 90 s
		Host.RunUntil(() => Timer.time > 101, 15);
		Assert.Equal("00:00:00", timerText.text);                        // past the guaranteed time
		Assert.True(CameraShake.shakeActive);
		Assert.Equal(3, Named("Fart"));                                  // each effect fired once

		Assert.True(Host.RunUntil(() => Timer.exploded, 10));
		Assert.InRange(Timer.time, 110f, 110.1f);
		Host.RunSeconds(0.2f);
		Assert.True(noise.renderer.enabled);
		// The explosion moves the player to y 500 and plays boom on the player's source, and the
		// loss is logged with no leaderboard or achievement posted.
		Assert.Equal(500f, player.transform.position.y);
		Assert.Contains(boom, player.audio.Played);
		Assert.Contains("Player Won: False", Host.Log);
		Assert.Equal("False", Logged("EndRound_0_Results")["Was Player Successful"]);
		Assert.Empty(GameCircle.Leaderboards);
		Assert.Empty(GameCircle.Achievements);
		// The timer text leaves 00:00:00 within 11 s to show the time the player had, and the
		// title scene follows within 6 s more.
		Assert.True(Host.RunUntil(() => timerText.text != "00:00:00", 11));
		Assert.Equal("01:50:00", timerText.text);                        // the time the player had (110 s)
		Assert.Null(Host.MissingScene);
		Assert.True(Host.RunUntil(() => Host.MissingScene == "TitleScreen", 6));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void WithoutTheWatchTheCountdownStaysHidden()
	{
		LoadRound();
		Host.RunSeconds(1);
		// Without the watch, both the timer and its backing renderer stay off.
		Assert.False(timerObj.renderer.enabled || timerObj.transform.parent.gameObject.renderer.enabled);
		Assert.Empty(Host.Errors);
	}
}
