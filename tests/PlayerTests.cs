/*
 * Builds on GameTest the level scene that the round scripts search for, with small builders,
 * readers for position, animation and label text, and a walking helper. PlayerTests uses them for
 * movement, facing, the camera, being held still, jumping a hazard and screen taps. BuildLevel
 * wires every part inside one Host.Build call and then runs a frame, so components have started
 * before a test acts; extra lets a test add its own objects to that same build.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

// The level scene's objects that Manager, Init, PromptInit, the player and the HUD look up, for the
// round tests (JOBS.md 14 to 18).
public abstract class LevelTest : GameTest
{
	protected GameObject fire2Button, player, curtain, camera, doorPrompt, itemPrompt, itemCount, partProgress, message, results;
	protected PlayerController pc;
	protected Manager manager;
	protected Init init;

	/// <summary>
	/// Objects sit on the floor at y 0; only x and z vary, and the tests measure the player along
	/// x.
	/// </summary>
	protected static GameObject Obj(string name, string tag = null, GameObject parent = null, float x = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (tag != null) go.tag = tag;
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.position = new Vector3(x, 0, z);
		return go;
	}

	/// <summary>
	/// The defaults make a trigger 1 wide, 4 high and 6 deep for the things the player meets;
	/// passing trigger false gives a solid box, as the player's own 1 by 1 by 1 collider uses.
	/// </summary>
	protected static BoxCollider Box(GameObject go, float sx = 1, float sy = 4, float sz = 6, bool trigger = true)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = new Vector3(sx, sy, sz);
		b.isTrigger = trigger;
		return b;
	}

	// A thing the player meets: renderer and trigger box.
	protected static GameObject Thing(string name, string tag, float x, float sx = 1)
	{
		GameObject go = Obj(name, tag, null, x);
		go.AddComponent<MeshRenderer>();
		Box(go, sx);
		return go;
	}

	static GameObject Label(string name, string tag, GameObject parent)
	{
		GameObject go = Obj(name, tag, parent);
		go.AddComponent<UILabel>();
		return go;
	}

	// A prompt that turns into view and enables its on-screen button while it shows.
	static GameObject Prompt(string name, GameObject button)
	{
		GameObject go = Label(name, null, null);
		go.AddComponent<TweenRotation>();
		go.AddComponent<PromptDisplay>().buttonRef = button.GetComponent<UIButton>();
		return go;
	}

	/// <summary>
	/// T is the input component the button drives, such as Fire1 or Fire2, added beside the sprite
	/// and UIButton.
	/// </summary>
	static GameObject Button<T>(string name) where T : Component
	{
		GameObject go = Obj(name);
		go.AddComponent<UISprite>();
		go.AddComponent<UIButton>();
		go.AddComponent<T>();
		return go;
	}

	// Builds the level; extra adds a test's own objects in the same scene.
	protected void BuildLevel(int repairItems = 0, Action extra = null)
	{
		Host.Build(() => {
			camera = Obj("Main Camera", "MainCamera");
			camera.AddComponent<Camera>();
			camera.AddComponent<CameraFollowPlayer>();
			Obj("MinimapCamera").AddComponent<Camera>();
			Obj("UICamera").AddComponent<Camera>();
			curtain = Obj("Curtain", "Curtain");
			curtain.AddComponent<MeshRenderer>();
			Obj("ScreenNoise").AddComponent<MeshRenderer>();

			GameObject itemBG = Obj("ItemCountBG");
			itemBG.AddComponent<UISprite>();
			itemBG.AddComponent<RepairItemBGFlash>().colorToUse = Color.red;
			itemCount = Label("ItemCount", "ItemCount", itemBG);
			itemCount.AddComponent<RepairItemTextFlash>();
			partProgress = Label("PartProgress", "PartProgress", Obj("PartBG"));
			partProgress.AddComponent<RepairItemTextFlash>();
			GameObject msg = Obj("Message");
			MessageDisplay md = msg.AddComponent<MessageDisplay>();
			md.messageObj = Obj("MessageBox", null, msg);
			message = Label("MessageText", null, md.messageObj);
			md.textRef = message.GetComponent<UILabel>();

			results = Obj("SearchingResults");
			SearchingResults sr = results.AddComponent<SearchingResults>();
			sr.spawnPosition = results.transform;
			sr.searchResultText = Host.MakePrefab("ResultText", p => Label("Text", null, p));

			GameObject io = Obj("Init");
			PromptInit prompts = io.AddComponent<PromptInit>();
			prompts.mobilePrompts = new List<GameObject>();
			prompts.desktopPrompts = new List<GameObject>();
			// Each prompt gets the UIButton of the button built with it, so it drives that button;
			// the Fire2 button is also kept in fire2Button.
			prompts.doorPrompt = doorPrompt = Prompt("DoorPrompt", Button<Fire1>("Fire1Button"));
			prompts.itemPrompt = itemPrompt = Prompt("ItemPrompt", fire2Button = Button<Fire2>("Fire2Button"));
			init = io.AddComponent<Init>();
			init.BSOD = Obj("BSOD");

			GameObject mo = Obj("Manager");
			manager = mo.AddComponent<Manager>();
			manager.defenseItemsStart = repairItems;
			manager.pauseCamera = Obj("PauseCamera");
			manager.pauseMobile = Obj("PauseMobile");
			manager.pauseConsole = Obj("PauseConsole");
			manager.UIGroups = new List<GameObject> { Obj("HUD") };
			manager.coreGlowObjects = new GameObject[0];

			Obj("FingerHandler").AddComponent<FingerHandler_Game>();

			player = Obj("Player", "Player");
			player.AddComponent<MeshRenderer>();
			Box(player, 1, 1, 1, false);
			player.AddComponent<Rigidbody>();
			player.AddComponent<AudioSource>();
			player.AddComponent<exSprite>();
			player.AddComponent<exSpriteAnimation>();
			Obj("Shadow", null, player).AddComponent<MeshRenderer>();
			pc = player.AddComponent<PlayerController>();
			pc.searchMeter = Obj("SearchMeter", null, player).transform;
			pc.travelArrowForward = Obj("ArrowDown", null, player);
			pc.travelArrowBack = Obj("ArrowUp", null, player);
			pc.travelArrowForward.SetActive(false);
			pc.travelArrowBack.SetActive(false);
			if (extra != null) extra();
		});
		Host.Frame();
	}

	static GameObject Sprite(string name, GameObject parent)
	{
		GameObject go = Obj(name, null, parent);
		go.AddComponent<exSprite>();
		go.AddComponent<exSpriteAnimation>();
		return go;
	}

	// A hazard 6 wide with its fire (or gas) 1 wide in the middle, as Hazard and its harmer want.
	protected static GameObject Hazard(float x, bool gas = false)
	{
		// The outer box is 6 wide, so with the hazard at x the player meets it 3 short of x; the
		// harm box keeps Box's default width of 1 at the same x.
		GameObject h = Thing("Hazard", "Hazard", x, 6);
		Hazard hz = h.AddComponent<Hazard>();
		hz.hazardAnimChild = Sprite("Fire", h);
		hz.hazardAnimChildDupe = Sprite("FireDupe", h);
		hz.hazardAnimChildDupe.AddComponent<MeshRenderer>();
		hz.fixAnimChild = Sprite("Steam", h);
		hz.postFixFX = Obj("PostFix", null, h);
		hz.hazardAudio = Obj("Sound", null, h);
		hz.hazardAudio.AddComponent<AudioSource>();
		hz.miniMapIcon = Obj("Icon", null, h);
		hz.fixHazardFX = Host.MakePrefab("FixFX", p => p.AddComponent<HazardFix>());
		GameObject harm = Obj("Harm", null, h, x);
		Box(harm);
		if (gas) harm.AddComponent<HazardToxicHarmer>(); else harm.AddComponent<HazardHarmer>();
		return h;
	}

	/// <summary>
	/// Builds the toxic counter, its panel and the label under the panel that the counter writes
	/// to.
	/// </summary>
	protected static GameObject ToxicCounterObj()
	{
		GameObject go = Obj("ToxicCounter");
		ToxicCounter tc = go.AddComponent<ToxicCounter>();
		tc.toxicCounterRef = Obj("ToxicPanel", null, go);
		tc.textRef = Label("ToxicText", null, tc.toxicCounterRef).GetComponent<UILabel>();
		return go;
	}

	/// <summary>
	/// X, Clip and Text read back what tests assert on: the player's x, the name of the sprite
	/// animation now playing, and a label's text.
	/// </summary>
	protected float X { get { return player.transform.position.x; } }
	protected string Clip { get { return player.GetComponent<exSpriteAnimation>().GetCurrentAnimation().name; } }
	protected static string Text(GameObject label) { return label.GetComponent<UILabel>().text; }

	// Walks with the Horizontal axis until the player reaches x (or 10 s pass).
	protected bool WalkTo(float x)
	{
		// dir is -1, 0 or 1, and the stop test (X - x) * dir >= 0 holds once the player is at or
		// past x from either side; walking from 0 to 2.5 it turns true when X reaches 2.5, and
		// with dir 0 it is true at once.
		float dir = Math.Sign(x - X);
		Host.SetAxis("Horizontal", dir);
		bool got = Host.RunUntil(() => (X - x) * dir >= 0, 10);
		// The axis is zeroed and a frame run so input is released when the helper returns, even
		// after the 10 s limit ran out.
		Host.SetAxis("Horizontal", 0);
		Host.Frame();
		return got;
	}

	// The texts of the floating search results now shown.
	protected List<string> Results()
	{
		List<string> r = new List<string>();
		// Only clones of the ResultText prefab are counted, each read through the first label in
		// it or its children.
		foreach (GameObject go in GameObject.FindObjectsOfType(typeof(GameObject)))
			if (go.name == "ResultText(Clone)") r.Add(go.GetComponentInChildren<UILabel>().text);
		return r;
	}
}

// JOBS.md 14: player control.
public class PlayerTests : LevelTest
{
	[Fact]
	public void WalksAndFacesByTheButtonsAndTheAxisWithTheCameraFollowing()
	{
		BuildLevel(extra: () => {
			Obj("Left").AddComponent<Left>();
			Obj("Right").AddComponent<Right>();
		});
		Host.UIPress(GameObject.Find("Left"), true);
		Host.RunSeconds(1);
		// Held for one second, the left press moves the player between 4.8 and 5.1 units to the
		// left, and the sprite faces left through a negative x scale.
		Assert.InRange(X, -5.1f, -4.8f);
		Assert.False(PlayerController.isFacingRight);
		Assert.True(player.GetComponent<exSprite>().scale.x < 0);
		Assert.Equal("Walk", Clip);
		Assert.Equal(X, camera.transform.position.x, 0.1);
		Host.UIPress(GameObject.Find("Left"), false);
		Host.UIPress(GameObject.Find("Right"), true);
		Host.RunSeconds(0.5f);
		Assert.True(PlayerController.isFacingRight);
		Host.UIPress(GameObject.Find("Right"), false);
		Host.Frame();
		Assert.Equal("Idle", Clip);

		Host.SetAxis("Horizontal", 1);
		float start = X;
		Host.RunSeconds(1);
		Assert.InRange(X - start, 4.8f, 5.1f);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void IsHeldStillWhileWarpingSearchingOrHacking()
	{
		BuildLevel();
		Host.SetAxis("Horizontal", 1);
		Action[] holds = {
			() => player.SendMessage("PlayerIsWarping"),
			() => player.SendMessage("PlayerIsHallwayWarping"),
			() => player.SendMessage("PlayerIsHacking", true),
			() => pc.StartCoroutine(pc.DoSearch()),
		};
		// Each hold is started with the axis at 1, and over half a second the player must not
		// move. Then every kind of hold is released, whichever one was used, and 0.2 s must carry
		// the player forward.
		foreach (Action hold in holds)
		{
			hold();
			float x = X;
			Host.RunSeconds(0.5f);
			Assert.Equal(x, X);
			player.SendMessage("PlayerIsDoneWarping");
			player.SendMessage("PlayerIsHacking", false);
			pc.EndSearch();
			Host.RunSeconds(0.2f);
			Assert.True(X > x);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HoldingFire1AtAHazardChargesThenJumpsItUnharmed()
	{
		BuildLevel(extra: () => Hazard(5));
		// Standing at 2.5, the player is at the left edge of the hazard's outer box (5 - 3).
		// Holding Fire1 fills the meter about half in 0.5 s while the player stays put. Once the
		// controller stops allowing movement, the release starts the jump, which lands near x 8, 3
		// past the hazard's centre, with no stun counted.
		WalkTo(2.5f);
		float x = X;
		Host.HoldButton("Fire1");
		Host.RunSeconds(0.5f);
		Assert.InRange(pc.searchMeter.localScale.x, 0.4f, 0.6f);
		Assert.Equal(x, X);
		Host.RunUntil(() => !pc.CanMove(), 1);
		Host.ReleaseButton("Fire1");
		Assert.Equal("Jump", Clip);
		Host.RunSeconds(0.6f);
		Assert.Equal(8, X, 2);
		Assert.True(pc.CanMove());
		Assert.Equal(0, PlayerController.timesStunned);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AScreenTapRaisesFireOneForOneFrameOnlyWhileTheHandlerIsEnabled()
	{
		// fireOneDown is static. A tap sets it for one frame only, and a tap made while the
		// handler is disabled is not picked up after the handler is enabled again.
		FingerHandler_Screen handler = null;
		Host.Build(() => handler = new GameObject("FingerHandler").AddComponent<FingerHandler_Screen>());
		Host.Frame();
		Host.Tap(new Vector2(10, 10));
		Host.Frame();
		Assert.True(FingerHandler_Screen.fireOneDown);
		Host.Frame();
		Assert.False(FingerHandler_Screen.fireOneDown);
		handler.enabled = false;
		Host.Tap(new Vector2(10, 10));
		handler.enabled = true;
		Host.RunFrames(2);
		Assert.False(FingerHandler_Screen.fireOneDown);
	}
}
