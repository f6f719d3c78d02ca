/*
 * Checks HUD behaviour in a played round: the switch-panel timer and fading curtain, the part and
 * repair-item counters with their flashes, the round message, and prompts per platform. It also
 * covers the minimap's tile colours by difficulty, the switch detector's beeps, and tutorial
 * hints, tips, a blinker and the UI curtain. Most tests set extra to add their objects while
 * LoadRound builds the round, while the minimap test registers a scene of its own. Each test
 * drives Host time and input, then asserts that no errors were logged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 22: HUD.
public class HudTests : PlayedRoundTest
{
	[Fact]
	public void HudShowsTheRoundsMessageCountersPanelsAndCurtain()
	{
		GameObject panelObj = null, panel = null;
		UILabel panelText = null;
		extra = () => {
			panelObj = Obj("SwitchPanelScreen");
			panelObj.AddComponent<MeshRenderer>();
			SwitchPanelTimer spt = panelObj.AddComponent<SwitchPanelTimer>();
			spt.timerText = panelText = Obj("PanelTime").AddComponent<UILabel>();
			spt.switchPanels = new[] { panel = Obj("Panel") };
		};
		LoadRound();
		Host.RunSeconds(1.5f);
		Assert.False(curtain.renderer.enabled);           // faded to clear, the curtain stops drawing
		Assert.True(panel.activeSelf);                     // panels show the time to the bomb while seen
		// Only the prefix is checked: 1.5 s into the round, the time to the bomb shows 01:48.
		Assert.StartsWith("01:48", panelText.text);
		// Switching off the screen's renderer leaves it unseen, and the panel hides within two
		// frames.
		panelObj.renderer.enabled = false;
		Host.RunFrames(2);
		Assert.False(panel.activeSelf);

		UILabel parts = GameObject.FindWithTag("PartProgress").GetComponent<UILabel>();
		// Each press of the 5 key adds a part, so five presses two frames apart complete the
		// count.
		for (int i = 0; i < 5; i++) { Host.PressKey("5"); Host.RunFrames(2); }
		Host.Frame();
		Assert.Equal("5/5", parts.text);
		Assert.NotEqual(Color.white, parts.color);         // the counter flashes a moment
		UILabel msg = message.GetComponent<MessageDisplay>().textRef;
		Assert.True(msg.gameObject.activeSelf);
		Assert.Equal(TextManager.GetText("GETTOHANGAR"), msg.text);
		// The counter's flash is over within 0.6 s, while the message is still up at 4.8 s and
		// gone by 5.4 s.
		Host.RunSeconds(0.6f);
		Assert.Equal(Color.white, parts.color);
		Host.RunSeconds(4.2f);
		Assert.True(msg.gameObject.activeSelf);
		Host.RunSeconds(0.6f);
		Assert.False(msg.gameObject.activeSelf);          // hidden after 5 s

		manager.SendMessage("RemoveDefenseItem");          // as a repair does
		UILabel count = itemCount.GetComponent<UILabel>();
		Assert.Equal("00", count.text);
		// Dropping the last item shows 00, and the label's own flash ends within 0.2 s before the
		// empty counter's background flash follows.
		Host.RunFrames(2);
		Assert.NotEqual(Color.white, count.color);
		Host.RunSeconds(0.2f);
		Assert.Equal(Color.white, count.color);
		Assert.True(Host.RunUntil(() => itemCount.transform.parent.GetComponent<UISprite>().color.g < 0.1f, 1));   // the empty counter's flash
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PromptsFollowThePlatform()
	{
		foreach (bool mobile in new[] { false, true })
		{
			fakeMobile = mobile;
			LoadRound();
			// Each platform gets a fresh round in which only that platform's prompt survives and
			// PromptInit.doorPromptRef points at it, while the other compares equal to null, as a
			// destroyed Unity object does.
			GameObject shown = mobile ? mobilePrompt : doorPrompt;
			Assert.Same(shown, PromptInit.doorPromptRef);
			Assert.True((mobile ? doorPrompt : mobilePrompt) == null);
			shown.SendMessage("Display", "GO");
			Host.RunSeconds(1.2f);
			Assert.Equal("GO", shown.GetComponent<UILabel>().text);
			// The mobile prompt keeps its 90 degree x tilt, while the desktop one has turned to 0
			// after 1.2 s.
			Assert.Equal(mobile ? 90f : 0f, shown.transform.localEulerAngles.x, 1);   // pops in on desktop only
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void MiniMapMarksVisitedTilesFadesThemAtDifficulty2AndHidesAt3()
	{
		MiniMap map = null;
		GameObject dot = null;
		Mesh mesh = null;
		Host.RegisterScene("Map", () => {
			GameObject mapObj = Obj("MiniMapMesh");
			mapObj.AddComponent<MeshRenderer>();
			List<Vector3> v = new List<Vector3>();
			List<int> t = new List<int>();
			for (int i = 0; i < 10; i++)   // ten unit tiles along x
			{
				// Tile n's four vertices start at index 4n, so c[0] lies on tile 0, c[12] on tile
				// 3 and c[27] on tile 6.
				int k = v.Count;
				v.AddRange(new[] { new Vector3(i, 0, 0), new Vector3(i + 1, 0, 0), new Vector3(i, 1, 0), new Vector3(i + 1, 1, 0) });
				t.AddRange(new[] { k, k + 2, k + 1, k + 2, k + 3, k + 1 });
			}
			mesh = new Mesh();
			mesh.vertices = v.ToArray();
			mesh.triangles = t.ToArray();
			mapObj.AddComponent<MeshFilter>().sharedMesh = mesh;
			dot = Obj("PlayerIndicator");
			dot.transform.position = new Vector3(20, 0, 0);   // away from the map's origin at the start
			Mesh dotMesh = new Mesh();
			dotMesh.vertices = new[] { Vector3.zero, new Vector3(4, 4, 0) };   // a quarter of its width is one tile
			dot.AddComponent<MeshFilter>().sharedMesh = dotMesh;
			map = Obj("MiniMap").AddComponent<MiniMap>();
			map.miniMapObj = mapObj;
			map.playerIndicatorObj = dot;
			map.miniMapCamera = Obj("MinimapCamera");
			map.miniMapCamera.AddComponent<Camera>();
		});
		Color visited = new Color(0.6f, 0.2f, 0.1f);
		foreach (int level in new[] { 0, 2, 3 })
		{
			GlobalManager.difficultyLevel = level;
			Host.LoadScene("Map");
			// The dot stands on tile 3 for 3.5 s and then steps to tile 6. By then, tile 3's red
			// has faded from 0.6 to 0.59 at difficulty 2 and not at all at difficulty 0, while at
			// difficulty 3 nothing is coloured and the minimap camera is off.
			dot.transform.position = new Vector3(3.5f, 0.5f, 0);
			Host.RunSeconds(3.5f);
			dot.transform.position = new Vector3(6.5f, 0.5f, 0);
			Host.Frame();
			Color[] c = mesh.colors;
			Assert.Equal(level == 3 ? Color.black : visited, c[27]);                 // tile 6, just visited
			Assert.Equal(level == 3 ? 0f : level == 2 ? 0.59f : 0.6f, c[12].r, 3);   // tile 3, visited 3.5 s ago
			Assert.Equal(Color.black, c[0]);
			Assert.Equal(level != 3, map.miniMapCamera.camera.enabled);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SwitchDetectorBeepsFasterNearerAndOnlyWithTheDetector()
	{
		AudioClip bleep = Host.MakeClip("bleep", 0.1f);
		GameObject room = null;
		SwitchDetector detector = null;
		extra = () => {
			GameObject door = Obj("DoorInRoom", null, "DoorInRoom");
			door.transform.position = new Vector3(-50, 0, 0);
			door.AddComponent<MeshRenderer>();
			door.AddComponent<BoxCollider>().isTrigger = true;
			DoorLink link = door.AddComponent<DoorLink>();
			link.miniMapIcon = Obj("Icon");
			GameObject dropped = Obj("Collectable");   // a collectable that Init did not keep
			GameObject.Destroy(dropped);
			// A destroyed entry sits beside the switch in roomContents, and the final check of
			// Host.Errors covers the detector meeting it.
			link.roomContents = new[] { dropped, Obj("Switch", null, "Switch") };
			room = Obj("DoorSpawn", null, "DoorSpawn");   // Init pairs the two doors
			room.AddComponent<MeshRenderer>();
			room.AddComponent<BoxCollider>().isTrigger = true;
			room.AddComponent<DoorLink>().miniMapIcon = Obj("Icon");
			detector = Obj("Detector").AddComponent<SwitchDetector>();
			detector.uiDisplayOn = Obj("On");
			detector.uiDisplayOn.AddComponent<UISprite>();
			detector.uiDisplayOff = Obj("Off");
			detector.detectorBleep = bleep;
		};
		foreach (bool equipped in new[] { false, true })
		{
			// The detector item's equipped flag is set before each fresh round, and the On display
			// shows only when the flag is set.
			GlobalManager.itemIsEquipped[(int)itemEnum.Detector] = equipped;
			LoadRound();
			int[] beeps = new int[4];
			// The fourth distance repeats 40 after a one-frame trip out to 60, and still yields
			// the same 5 beeps as the first.
			float[] away = { 40, 10, 60, 40 };
			for (int i = 0; i < 4; i++)
			{
				room.transform.position = new Vector3(away[i], 0, 0);
				Host.RunSeconds(2);
				if (i == 3)   // out of range and back within one wait
				{
					room.transform.position = new Vector3(60, 0, 0);
					Host.Frame();
					room.transform.position = new Vector3(40, 0, 0);
				}
				// Beeps are counted as clips played on the camera's audio source over 8 s, after 2
				// s at the new distance.
				int before = cam.audio.Played.Count;
				Host.RunSeconds(8);
				beeps[i] = cam.audio.Played.Count - before;
			}
			Assert.Equal(equipped, detector.uiDisplayOn.activeSelf);
			Assert.Equal(equipped ? new[] { 5, 20, 0, 5 } : new[] { 0, 0, 0, 0 }, beeps);   // every 1.6 s at 40, 0.4 s at 10, none past 50
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TutorialHintsTipsAndCurtainShowAndHide()
	{
		GameObject left = null, right = null, overrideUI = null, searchHint = null, fireHint = null;
		Searchable searchable = null;
		Hazard fire = null;
		UILabel tip = null, set = null;
		UISprite blink = null, uiCurtain = null;
		extra = () => {
			overrideUI = Obj("OverrideUI");
			Obj("TutorialManager").AddComponent<TutorialManager>().overrideUI = overrideUI;
			GameObject zone = Obj("DismissMoveHints");
			zone.transform.position = new Vector3(2, 0, 0);
			zone.AddComponent<BoxCollider>().isTrigger = true;
			DismissMoveHints dismiss = zone.AddComponent<DismissMoveHints>();
			dismiss.moveLeftRef = left = Obj("MoveLeft");
			dismiss.moveRightRef = right = Obj("MoveRight");
			// The watched Searchable and Hazard sit on an inactive object, so they get no updates
			// of their own and the test sets their fields by hand.
			GameObject held = Obj("Watched");
			held.SetActive(false);
			Hint hint = Obj("Hint").AddComponent<Hint>();
			hint.searchableToWatch = searchable = held.AddComponent<Searchable>();
			hint.fireToWatch = fire = held.AddComponent<Hazard>();
			hint.searchHint = searchHint = Obj("SearchHint");
			hint.fireHint = fireHint = Obj("FireHint");
			RandomTip rt = Obj("Tip").AddComponent<RandomTip>();
			rt.tipIDs = new[] { "TIP_00", "TIP_01" };
			rt.textRef = tip = rt.gameObject.AddComponent<UILabel>();
			// A tip list with no IDs logs "Error: Length ==0", which lands in Host.Log but not in
			// Host.Errors.
			Obj("NoTip").AddComponent<RandomTip>().tipIDs = new string[0];
			set = Obj("Label").AddComponent<UILabel>();
			set.gameObject.AddComponent<SetTextViaTextManager>().textToSet = "HACK";
			blink = Obj("Blink").AddComponent<UISprite>();
			blink.gameObject.AddComponent<Blinker>();
			uiCurtain = Obj("UICurtain").AddComponent<UISprite>();
			uiCurtain.gameObject.AddComponent<CurtainUIGameStart>().UICamera = manager.uiCamera;
		};
		LoadRound();
		Host.Frame();
		Assert.False(overrideUI.activeSelf);
		Assert.False(searchHint.activeSelf || fireHint.activeSelf);
		Assert.Contains(tip.text, new[] { TextManager.GetText("TIP_00"), TextManager.GetText("TIP_01") });
		Assert.Contains("Error: Length ==0", Host.Log);
		Assert.Equal(TextManager.GetText("HACK"), set.text);
		HashSet<float> alphas = new HashSet<float>();
		for (int i = 0; i < 20; i++) { Host.Frame(); alphas.Add(blink.color.a); }
		Assert.Equal(new HashSet<float> { 0f, 1f }, alphas);                 // blinks hard on and off

		// Walking right for 0.6 s carries the player through the dismiss trigger at x 2.
		Host.SetAxis("Horizontal", 1);
		Host.RunSeconds(0.6f);
		Host.SetAxis("Horizontal", 0);
		Host.RunSeconds(0.8f);
		Assert.False(left.activeSelf || right.activeSelf);                   // walked past the move hints
		Assert.False(uiCurtain.enabled);                                     // slid away at the start
		// Once slid away, the curtain rests at 2.2 times the viewport's left edge in world x, and
		// Hide returns it to the origin within 0.3 s.
		Assert.Equal(manager.uiCamera.ViewportToWorldPoint(Vector3.zero).x * 2.2f, uiCurtain.transform.localPosition.x, 3);
		CurtainUIGameStart.UICurtain.SendMessage("Hide");
		Host.RunSeconds(0.3f);
		Assert.True(uiCurtain.enabled);
		Assert.Equal(Vector3.zero, uiCurtain.transform.localPosition);

		Host.RunUntil(() => searchHint.activeSelf, 15);
		Assert.InRange(Time.time, 15f, 15.1f);                               // the search hint after 15 s
		// Searching fully swaps the search hint for the fire hint, and disabling the fire then
		// hides that hint too.
		searchable.searchedFully = true;
		Host.Frame();
		Assert.True(fireHint.activeSelf && !searchHint.activeSelf);
		fire.hazardEnabled = false;
		Host.Frame();
		Assert.False(fireHint.activeSelf);
		Assert.Empty(Host.Errors);
	}
}
