/*
 * Tests effect components, mostly inside a played round. The constructor stores a builder that
 * adds sparks, an on-screen effect group, a randomized hum tied to a trigger zone, and a chaser.
 * LoadRound builds the round's core, timer and manager, whose time and messages drive those
 * effects. Other tests register or build their own scenes to check a scrolling screen, switches
 * set by settings and devices, and light and message effects. Turned measures how far a transform
 * rotates about z during one step.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 27: effects, driven by what the round (and the title screens) send them.
public class EffectsTests : PlayedRoundTest
{
	/// <summary>
	/// Filled only when the stored builder runs; tests that build their own scene do not touch
	/// them.
	/// </summary>
	SparkBurstFX sparks;
	GameObject seen, shownA, shownB, zone, chaser;
	AudioSource fxAudio, loopAudio;

	public EffectsTests()
	{
		extra = () => {
			sparks = Obj("Sparks").AddComponent<SparkBurstFX>();
			sparks.sparkParticles = sparks.gameObject.AddComponent<ParticleSystem>();
			sparks.sparkAudio = Sound(sparks.gameObject, boom);
			seen = Obj("OnScreenFX");
			seen.AddComponent<MeshRenderer>();
			FXAutoDisable fad = seen.AddComponent<FXAutoDisable>();
			// Steam, the hiss audio and the Drips object follow the renderer of seen. The first
			// test sees them on while it renders and all off two frames after it is disabled.
			fad.disableObjs = new[] { shownA = Obj("Steam") };
			fad.audioObj = fxAudio = Sound(Obj("Hiss"), music);
			fad.allowRandomAudioPosition = true;
			seen.AddComponent<AutoDisableObject>().disableObj = shownB = Obj("Drips");
			loopAudio = Sound(Obj("Hum"), music);
			// Gives the hum a random start point, which the first test checks as a time above
			// zero.
			loopAudio.gameObject.AddComponent<RandomizeAudioPlayback>();
			zone = Obj("HumZone");
			AutoDisableAudioSource ads = zone.AddComponent<AutoDisableAudioSource>();
			ads.audioRef = loopAudio;
			ads.collisionRef = zone.AddComponent<BoxCollider>();
			// The hum stays enabled only while the player stands in this trigger zone; walking
			// left for half a second leaves it.
			ads.collisionRef.isTrigger = true;
			chaser = Obj("Chaser");
			// Starting at x 10, the chaser walks left and, within three seconds, shows its
			// touching message.
			chaser.transform.position = new Vector3(10, 0, 0);
			chaser.AddComponent<Rigidbody>();
			chaser.AddComponent<BoxCollider>().isTrigger = true;
			chaser.AddComponent<exSpriteAnimation>();
			chaser.AddComponent<Chaser>();
		};
	}

	/// <summary>
	/// Returns the z rotation gained during step, wrapped into 0 to 360 so that a pass over 360
	/// still counts as positive. For example, going from 350 to 5 gives (5 - 350 + 360) % 360 = 15.
	/// </summary>
	static float Turned(Transform t, System.Action step)
	{
		float z = t.localEulerAngles.z;
		step();
		return (t.localEulerAngles.z - z + 360) % 360;
	}

	[Fact]
	public void RoundStartsTheCoreMusicAndFxAndTheWinCoolsThemDown()
	{
		LoadRound();
		Transform core = GameObject.Find("Core").transform;
		Assert.InRange(player.audio.volume, 0f, 0.1f);            // music starts from silence
		Assert.True(player.audio.isPlaying);
		Assert.Equal("Chaser Walk Left", chaser.GetComponent<exSpriteAnimation>().GetCurrentAnimation().name);
		Assert.InRange(loopAudio.time, 0.001f, 200f);             // started at a random point
		Host.RunSeconds(3);
		Assert.True(loopAudio.enabled);                           // the player stands in its zone
		Assert.Equal("I'M TOUCHING YOUUUUU", message.GetComponent<MessageDisplay>().textRef.text);   // the chaser caught up
		Assert.Equal(0.8f, player.audio.volume, 3);               // music faded in
		Assert.True(coreAmb.audio.isPlaying && coreSpin.audio.isPlaying);
		Assert.True(shownA.activeSelf && shownB.activeSelf && fxAudio.enabled);
		seen.renderer.enabled = false;                            // off screen
		Host.RunFrames(2);
		Assert.False(shownA.activeSelf || shownB.activeSelf || fxAudio.enabled);
		Host.SetAxis("Horizontal", -1);
		Host.RunSeconds(0.5f);
		Host.SetAxis("Horizontal", 0);
		Assert.False(loopAudio.enabled);                          // walked out of its zone

		Host.RunUntil(() => Timer.time > 55.5f, 60);              // the core speeds up with the time (set every 3 s)
		// At time 55.5 the last 3-second update used 54 of 110. The pitch is therefore 0.4 + 2.6 ×
		// 54/110 ≈ 1.676.
		Assert.Equal(Mathf.Lerp(0.4f, 3, 54f / 110), coreSpin.audio.pitch, 2);
		// Per frame the core turns 32 times the same fraction, about 15.7 degrees.
		Assert.Equal(32 * 54f / 110, Turned(core, Host.Frame), 1);
		Assert.Equal(54f / 110, glow.renderer.material.color.r, 3);   // glows from green to red
		Assert.True(sparks.sparkParticles.isPlaying && sparks.sparkAudio.Played.Count > 5);   // sparks every 4-9 s

		manager.SendMessage("PowerCoreStablilized");              // as the core link does
		Host.Frame();
		Assert.Equal(Color.white, Shader.GetGlobalColor("_GlobalTint"));
		Assert.Equal(cool, coreAmb.audio.clip);
		Assert.True(coreAmb.audio.isPlaying && !coreAmb.audio.loop);
		Assert.False(player.audio.isPlaying);
		Host.RunSeconds(8.2f);
		// Eight seconds after stabilizing, the core turns 0.25 degrees a frame, and the pitch
		// follows the same ratio: 0.4 + 2.6 × 0.25/32 ≈ 0.42.
		Assert.Equal(Mathf.Lerp(0.4f, 3, 0.25f / 32), coreSpin.audio.pitch, 3);
		Assert.Equal(0.25f, Turned(core, Host.Frame), 3);
		Host.RunSeconds(1.2f);
		// The spin sound has gone silent 9.4 seconds after the message.
		Assert.Equal(0f, coreSpin.audio.volume);
		Host.RunSeconds(3);
		Assert.Equal(Color.green, glow.renderer.material.color);  // cooled down over 12 s
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ZeroTimeTintsAndShakesAndTheKaboomStopsEveryEffect()
	{
		baseTime = 1;   // the bomb goes at 11 s
		LoadRound();
		Host.RunSeconds(2);
		Assert.True(CameraShake.shakeActive);
		Assert.NotEqual(Vector3.zero, cam.transform.eulerAngles);
		float least = 1;
		// The tint pulses, so the lowest green over 40 frames is what reaches the warning colour.
		for (int i = 0; i < 40; i++) { Host.Frame(); least = Mathf.Min(least, Shader.GetGlobalColor("_GlobalTint").g); }
		Assert.InRange(least, 0f, 0.2f);                          // pulses towards the warning colour
		Assert.False(curtain.renderer.enabled);

		Host.RunUntil(() => Timer.exploded, 10);
		Host.Frame();
		// The spark count at the explosion is the baseline that later checks remain unchanged.
		int sparked = sparks.sparkAudio.Played.Count;
		Assert.Equal(Vector3.zero, cam.transform.eulerAngles);
		Assert.False(CameraShake.shakeActive);
		Assert.True(FXSpawner.fxSpawner.GetComponent<FXSpawner>().stopSpawning);
		Assert.False(coreAmb.audio.isPlaying || coreSpin.audio.isPlaying || loopAudio.isPlaying || sparks.sparkAudio.isPlaying);
		// The white flash appears one frame after the effects stop.
		Host.Frame();
		Assert.True(curtain.renderer.enabled);                    // the white flash
		Assert.Equal(Color.white, curtain.renderer.material.GetColor("_Emission"));
		// Over the next 10.5 seconds the curtain's emission fades from white to black.
		Host.RunSeconds(10.5f);
		Assert.Equal(Color.black, curtain.renderer.material.GetColor("_Emission"));
		Assert.Equal(sparked, sparks.sparkAudio.Played.Count);    // no sparks after the explosion
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ScrollingScreenLeapfrogsItsSegmentsAndFitsTheView()
	{
		Transform a = null, b = null, back = null, shake = null;
		exSprite full = null;
		Camera view = null;
		// Two trigger segments start 20 apart with book ends at ±10 and are each other's twin. The
		// camera starts at x -5 and is moved by CameraMove.
		Host.RegisterScene("Credits", () => {
			GameObject c = Obj("Camera", null, "MainCamera");
			c.transform.position = new Vector3(-5, 0, -10);
			view = c.AddComponent<Camera>();
			c.AddComponent<Rigidbody>();
			c.AddComponent<BoxCollider>();
			c.AddComponent<CameraMove>();
			ScrollingScreenTrigger[] seg = new ScrollingScreenTrigger[2];
			for (int i = 0; i < 2; i++)
			{
				GameObject s = Obj("Segment" + i);
				s.transform.position = new Vector3(20 * i, 0, -10);
				BoxCollider box = s.AddComponent<BoxCollider>();
				box.isTrigger = true;
				foreach (string end in new[] { "BookEndL", "BookEndR" })
				{
					GameObject e = Obj(end, s);
					e.transform.localPosition = new Vector3(end == "BookEndL" ? -10 : 10, 0, 0);
					e.AddComponent<MeshRenderer>();
				}
				seg[i] = s.AddComponent<ScrollingScreenTrigger>();
			}
			seg[0].twinBrother = seg[1].gameObject;
			seg[1].twinBrother = seg[0].gameObject;
			a = seg[0].transform;
			b = seg[1].transform;
			back = Obj("Backdrop").transform;
			back.gameObject.AddComponent<StaySyncedWithCamera>().cameraRef = c;
			back.gameObject.AddComponent<FitQuadToCamera>().cameraRef = view;
			full = Obj("Frame").AddComponent<exSprite>();
			full.gameObject.AddComponent<UIScaleToFit>().cameraToUse = view;
			UIPosition corner = Obj("Corner").AddComponent<UIPosition>();
			corner.cameraToUse = view;
			corner.horizontalPercent = 0.25f;
			// A vertical percent of 2 lands at y 5, the same height as the top of the view.
			corner.verticalPercent = 2;   // clamped to the top
			shake = Obj("Noise").transform;
			shake.gameObject.AddComponent<WhiteNoiseShake>();
		});
		Host.LoadScene("Credits");
		Assert.Equal(new Vector3(view.ViewportToWorldPoint(new Vector3(0.25f, 1, 0)).x, 5, 0), GameObject.Find("Corner").transform.position);
		Assert.Equal(new Vector3(-5, 0, 0), full.transform.position);
		Assert.Equal(10f, full.height);
		// The expected width is the 10-unit height times the view's 1024 by 768 aspect, about
		// 13.33.
		Assert.Equal(10f * 1024 / 768, full.width, 3);
		Host.RunSeconds(3);                                        // the camera scrolls 30 units
		Assert.Equal(25f, view.transform.position.x, 1);
		Assert.Equal(view.transform.position.x, back.position.x);
		Assert.Equal(10f * 1024 / 768, back.localScale.x, 3);     // the quad fills the view
		Assert.Equal(10f, back.localScale.y, 3);
		// After the camera scrolls from -5 to 25, segment 1 has moved from 20 to 21 and segment 0
		// from 0 to 42.
		Assert.Equal(21f, b.position.x);                           // each segment passed moves ahead of its twin
		Assert.Equal(42f, a.position.x);
		// The noise shake leaves a small non-zero local offset.
		Assert.InRange(shake.localPosition.x, 0.0001f, 1.1f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SettingsAndDevicesTurnScreenEffectsAndSoundsOnOrOff()
	{
		// Settings and the joystick list are set before the build, so the components see them when
		// they start.
		GlobalManager.musicEnabled = false;
		GlobalManager.qualityLevel = qualityLevels.low;
		GlobalManager.difficultyUnlocked = 1;
		Host.SetJoysticks("pad");
		AudioClip launch = Host.MakeClip("launch", 1), beep = Host.MakeClip("beep", 1);
		AudioSource song = null;
		ColorCorrectionCurves curves = null;
		UIAnchor anchor = null;
		UIPlaySound start = null;
		exSprite dim = null;
		GameObject prompt = null;
		RenderToTex rt = null;
		Host.Build(() => {
			song = Sound(Obj("Music"), music);
			song.Play();
			song.gameObject.AddComponent<MusicDisabler>();
			// This object has no AudioSource, which produces the logged MusicDisabler error the
			// test expects.
			Obj("NoMusic").AddComponent<MusicDisabler>();
			curves = Obj("Effects").AddComponent<ColorCorrectionCurves>();
			curves.gameObject.AddComponent<DisableScreenEffectsForIPhone4>().effectScript = curves;
			anchor = Obj("Controls").AddComponent<UIAnchor>();
			anchor.enabled = false;
			anchor.gameObject.AddComponent<AndroidControlsOffset>();
			start = Obj("Start").AddComponent<UIPlaySound>();
			StartButtonSoundSwap swap = start.gameObject.AddComponent<StartButtonSoundSwap>();
			swap.LaunchSound = launch;
			swap.RegularBeep = beep;
			prompt = Obj("Prompt");
			prompt.AddComponent<MeshRenderer>();
			dim = Obj("FireButton").AddComponent<exSprite>();
			dim.gameObject.AddComponent<MobileButtonDimmer>().promptToMime = prompt;
			Obj("Pads").AddComponent<DetectJoystickDisconnect>();
			rt = Obj("RenderCam").AddComponent<RenderToTex>();
			rt.gameObject.AddComponent<Camera>();
			rt.displayCamera = Obj("Display").AddComponent<Camera>();
			rt.targetQuad = Obj("Screen").AddComponent<MeshRenderer>();
			// The expected 853 by 640 texture is 1024 / 1.2 = 853.33, cut down, by 768 / 1.2 =
			// 640, using point filtering.
			rt.enableRenderTexture = true;
		});
		Host.Frame();
		Assert.False(song.isPlaying);                              // music off stops it
		Assert.Contains("Error: MusicDisabler can't find AudioSource to disable", Host.Log);
		Assert.False(curves.enabled);                              // low quality drops colour correction
		Assert.True(anchor.enabled);
		Assert.Equal(new Vector2(0, 0.05f), anchor.relativeOffset);
		Assert.Equal(beep, start.audioClip);                       // an unlocked entry takes the plain beep
		Assert.Equal(new[] { 853, 640 }, new[] { rt.renderTexture.width, rt.renderTexture.height });   // the screen over 1.2
		Assert.Equal(FilterMode.Point, rt.renderTexture.filterMode);
		Assert.Same(rt.renderTexture, rt.camera.targetTexture);
		Assert.Same(rt.renderTexture, rt.targetQuad.material.GetTexture("_MainTex"));
		Assert.Equal(Color.white, dim.color);
		prompt.renderer.enabled = false;
		Host.Frame();
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f), dim.color);      // dimmed while its prompt is hidden
		// Removing the only joystick drops the count; the disconnect message is logged within 1.1
		// seconds.
		Host.SetJoysticks();
		Host.RunSeconds(1.1f);
		Assert.Contains("Controller count gone below comfortable threshold", Host.Log);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LightsPulseAndFlashAndSceneEffectsPlayOnTheirMessages()
	{
		GameObject lamp = null, fader = null, dancer = null;
		Host.Build(() => {
			lamp = new GameObject("DirectionalLight");
			lamp.AddComponent<Light>();
			lamp.AddComponent<PingPongDirectionalColor>();
			lamp.AddComponent<GlobalLightKaboom>();
			fader = new GameObject("Fader");
			fader.AddComponent<MeshRenderer>().material.color = new Color(1, 1, 1, 0);
			fader.AddComponent<FadeToTest>();
			dancer = new GameObject("Ninja");
			dancer.AddComponent<Animation>();
			dancer.AddComponent<ninja>();
		});
		Host.RunSeconds(1);
		// The fader is near full alpha after one second and near zero after two.
		Assert.True(fader.renderer.material.color.a > 0.95f);
		Host.RunSeconds(1);
		Assert.True(fader.renderer.material.color.a < 0.05f);

		lamp.SendMessage("TimeIsLow");
		float peak = 0;
		// TimeIsLow makes the light pulse; the highest value over 60 frames falls between 0.35 and
		// 0.41.
		for (int i = 0; i < 60; i++) { Host.Frame(); peak = Mathf.Max(peak, lamp.light.intensity); }
		Assert.InRange(peak, 0.35f, 0.41f);
		lamp.SendMessage("TimeIsZero");
		Host.RunSeconds(0.9f);
		// TimeIsZero takes the light to 0 within 0.9 seconds, after which it pulses higher,
		// peaking between 1.2 and 1.31.
		Assert.Equal(0, lamp.light.intensity);
		peak = 0;
		for (int i = 0; i < 60; i++) { Host.Frame(); peak = Mathf.Max(peak, lamp.light.intensity); }
		Assert.InRange(peak, 1.2f, 1.31f);
		float before = lamp.light.intensity;
		GlobalLightKaboom.Kaboom();
		// Kaboom is static and adds 20 to the light's intensity at once.
		Assert.Equal(before + 20, lamp.light.intensity, 2);

		dancer.SendMessage("PlayAnimationClip", "Flip");
		Assert.Equal(new[] { "Flip" }, dancer.animation.Played);
		Assert.Empty(Host.Errors);
	}
}
