/*
 * Runs xUnit tests that drive the game through text commands given to Play.Run and then check
 * scene objects, engine statics and the text the game printed. The constructor sends Console
 * output into a per-test StringWriter before Play.Start, and Run empties that writer after each
 * batch, so each Run returns only what its own commands printed (the first also returns anything
 * printed during start-up). Most tests move between scenes with the same click sequence and add a
 * short wait, after which the tests expect the loaded scene to be ready for inspection. Some state
 * is static and outlives a test (UIItemSlot.held, Screen size, PlayerPrefs as used here), so tests
 * that change it set or restore it themselves.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the game as the start does, in scene 0, and plays it with the start's commands.
/// </summary>
public class GameTests
{
	/// <summary>
	/// These four panels are expected to be enabled once StartLevel is clicked and disabled again
	/// after a win or a loss, so the tests check them together.
	/// </summary>
	static readonly string[] hud = { "TimerPanel", "LevelObjectivePanel", "Zoom Panel", "Shoot Panel" };
	/// <summary>
	/// xUnit builds a new instance for every test, so each test gets an empty buffer and its own
	/// Play.Start.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests ()
	{
		// The redirect has to come first; otherwise text printed during Play.Start would go to the
		// real console and never be captured.
		Console.SetOut(output);
		Play.Start();
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	string Run (params string[] commands)
	{
		foreach (string command in commands) Play.Run(command);
		string printed = output.ToString();
		// Clearing makes the next Run return only later text; Run() with no commands returns just
		// what was printed since the previous call.
		output.GetStringBuilder().Clear();
		return printed;
	}

	/// <summary>
	/// The selected level number is also the scene index, as the SelectLevel4 test shows, and the
	/// 0.1 s wait lets that scene finish loading.
	/// </summary>
	void Level (int level) => Run("click LoadLevelSelect", "click SelectLevel" + level, "wait 0.1");

	/// <summary>
	/// GetComponent can give null when the object lacks T, and one inventory test relies on that.
	/// </summary>
	static T Find<T> (string name) where T : Component => GameObject.Find(name).GetComponent<T>();

	static GameController Game => Find<GameController>("GameController");

	/// <summary>
	/// Printed lines end in a newline, so the last piece after Split is empty and never matches;
	/// only whole, exact lines are counted.
	/// </summary>
	static int Count (string text, string line) => text.Split('\n').Count(l => l == line);

	[Fact]
	public void MenuSwitchesToLevelSelectAndBack ()
	{
		Run("click LoadLevelSelect");
		Assert.False(Find<UIPanel>("MainMenu").enabled);
		Assert.True(Find<UIPanel>("LevelSelect").enabled);
		Assert.False(Find<Collider>("OpenURL").enabled);
		Assert.True(Find<Collider>("SelectLevel6").enabled);
		Run("click LoadMenu");
		Assert.True(Find<UIPanel>("MainMenu").enabled);
		Assert.True(Find<Collider>("OpenURL").enabled);
		Assert.False(Find<Collider>("LoadMenu2").enabled);
		Run("click LoadLevelSelect", "click LoadMenu2");
		Assert.True(Find<UIPanel>("MainMenu").enabled);
		// Returning to the menu from inside a level reloads scene 0, and the menu objects exist
		// again.
		Level(1);
		Run("click LoadMenu", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.NotNull(GameObject.Find("MainMenu"));
	}

	[Fact]
	public void SelectLevelClearsEndAndLoadsItsLevel ()
	{
		// Before anything is clicked, "end" is 1; selecting a level resets it to 0.
		Assert.Equal(1, PlayerPrefs.GetInt("end"));
		Run("click LoadLevelSelect", "click SelectLevel4");
		Assert.Equal(4, Application.loadedLevel);
		Assert.Equal("lion", Game.targetName);
		Assert.Equal(0, PlayerPrefs.GetInt("end"));
	}

	[Theory]
	[InlineData(1, "Kill 3 Zebra", "The Zebra")]
	[InlineData(2, "Kill 3 Hippo", "The Hippo")]
	[InlineData(3, "Kill 3 Elephants", "The Elephant")]
	[InlineData(4, "Kill 3 Lions", "The Lion")]
	[InlineData(5, "Kill 3 Rhino", "The Rhino")]
	[InlineData(6, "Kill 5 Animals", "The Safari")]
	public void BriefingDescribesTheTargetAndShowsIt (int level, string objective, string animal)
	{
		Level(level);
		Transform camera = GameObject.Find("ObjectiveCamera").transform;
		// The position is captured before the wait so the assertion below can measure how far the
		// briefing camera moves in one second.
		Vector3 before = camera.position;
		Run("wait 1");
		Assert.Equal(objective + " as fast as you can", Find<UILabel>("ObjectiveLabel").text);
		Assert.Equal(animal, Find<UILabel>("AnimalNameLabel").text);
		Assert.Equal("Objective:  " + animal, Find<UILabel>("ObjectiveTitle").text);
		Assert.NotEmpty(Find<UILabel>("AnimalBio").text);
		Assert.False(Screen.lockCursor);
		Vector3 target = Find<UIController>("UIController").objectiveTarget.transform.position;
		Assert.True(((target - camera.position).normalized - camera.forward).magnitude < 0.01f);
		Assert.InRange((camera.position - before).magnitude, 0.3f, 0.37f);
	}

	[Fact]
	public void StartLevelSwapsToTheHuntAndStartsHalfASecondLater ()
	{
		Level(1);
		Vector3 zebra = GameObject.Find("zebra1").transform.position;
		Run("click StartLevel");
		Assert.True(Find<Camera>("FPSCamera").enabled);
		Assert.True(Find<Camera>("GunView").enabled);
		Assert.False(Find<Camera>("ObjectiveCamera").enabled);
		Assert.False(Find<UIPanel>("PreLevelGUI").enabled);
		Assert.All(hud, panel => Assert.True(Find<UIPanel>(panel).enabled));
		Assert.False(Find<Collider>("StartLevel").enabled);
		// At 0.4 s after the click the hunt has not begun and the zebra has not moved; by 2.4 s it
		// has.
		Run("wait 0.4");
		Assert.False(Game.levelStarted);
		Assert.Equal(zebra, GameObject.Find("zebra1").transform.position);
		Run("wait 2");
		Assert.True(Game.levelStarted);
		Assert.True(Screen.lockCursor);
		// Worked numbers: if play starts 0.5 s after the click, then 2.4 − 0.5 = 1.9 s have
		// elapsed. A timer starting near 60 would therefore read about 58.1, inside the 57.5 to
		// 58.5 window.
		Assert.InRange(Game.timer, 57.5f, 58.5f);
		Assert.Equal("Time: " + Mathf.Round(Game.timer), Find<UILabel>("TimerLabel").text);
		Assert.Equal("Level: 1", Find<UILabel>("LevelLabel").text);
		Assert.NotEqual(zebra, GameObject.Find("zebra1").transform.position);
	}

	[Fact]
	public void AnimalsLoopTheRouteRunWhenHurtAndDieOnTheLethalHit ()
	{
		Run("click LoadLevelSelect", "click SelectLevel3");
		AnimalController elephant = Find<AnimalController>("elephant1");
		// The hit points are lowered before the level starts, so the two scares below survive and
		// the third Hit(1) is lethal.
		elephant.maxHp = 3;
		Run("wait 0.1", "click StartLevel");
		Transform walker = GameObject.Find("elephant3").transform;
		Vector3[] corners = Enumerable.Range(0, 4).Select(i => GameObject.Find("Waypoint" + i).transform.position).ToArray();
		var visits = new List<int>();
		// The walker is sampled once a second for at most 100 s. The index of a corner within 2.5
		// units is recorded, and repeats are collapsed so a multi-second stay counts once.
		// 0,1,2,3,0 means a full loop back to the first corner.
		for (int second = 0; second < 100 && visits.Count < 5; second++)
		{
			Run("wait 1");
			int near = Array.FindIndex(corners, corner => (walker.position - corner).magnitude < 2.5f);
			if (near >= 0 && (visits.Count == 0 || visits[^1] != near)) visits.Add(near);
		}
		Assert.Equal(new[] { 0, 1, 2, 3, 0 }, visits);

		Animation clip = Find<Animation>("elephant1");
		// Each non-lethal hit should leave the animal spooked and running; after 6.1 s it should
		// have calmed down.
		for (int scare = 0; scare < 2; scare++)
		{
			elephant.Hit(1);
			Run("wait 1");
			Assert.True(elephant.spooked);
			Assert.Equal("run", clip.playing);
			Run("wait 6.1");
			Assert.False(elephant.spooked);
		}
		elephant.Hit(1);
		// The hit animation is expected to start at once; death, its animation and the kill count
		// follow within 0.2 s. After that the body must stay where it is.
		Assert.Equal("hit", clip.playing);
		Run("wait 0.2");
		Assert.True(elephant.dead);
		Assert.Equal("death", clip.playing);
		Assert.Equal(1, Game.targetKills);
		Vector3 body = elephant.transform.position;
		Run("wait 1");
		Assert.Equal(body, elephant.transform.position);
	}

	[Fact]
	public void KillsCountOnlyForTheTargetTagAndOnlyOnce ()
	{
		Level(1);
		Run("click StartLevel", "wait 1");
		// A single Hit(1) kills here, as hippo4 shows. A hippo is not the level 1 target, so it
		// adds no kill.
		Find<AnimalController>("hippo4").Hit(1);
		Run("wait 0.2");
		Assert.True(Find<AnimalController>("hippo4").dead);
		Assert.Equal(0, Game.targetKills);
		AnimalController zebra = Find<AnimalController>("zebra1");
		zebra.Hit(1);
		// The zebra is hit twice before its death resolves, then hit and killed again afterwards;
		// the count must still be exactly 1.
		zebra.Hit(1);
		Run("wait 0.2");
		zebra.Hit(1);
		zebra.Kill();
		Run("wait 0.2");
		Assert.Equal(1, Game.targetKills);
	}

	[Fact]
	public void ShootHitsTheAimedAnimalWithTheGunsDamageAndAMissHitsNothing ()
	{
		Level(3);
		// With Windmill aimed at, the shot should affect no animal at all.
		Run("click StartLevel", "wait 1", "aim Windmill", "click Shoot", "wait 0.2");
		AnimalController[] animals = Engine.objects.Select(go => go.GetComponent<AnimalController>()).Where(a => a != null).ToArray();
		Assert.DoesNotContain(animals, a => a.spooked || a.dead);
		// One shot spooks elephant2 without killing it, and a second shot kills it. Assert.Single
		// then confirms no other animal was affected.
		Run("aim elephant2", "click Shoot");
		AnimalController elephant = Find<AnimalController>("elephant2");
		Assert.True(elephant.spooked);
		Assert.False(elephant.dead);
		Run("aim elephant2", "click Shoot", "wait 0.2");
		Assert.True(elephant.dead);
		Assert.Single(animals, a => a.spooked || a.dead);
	}

	[Fact]
	public void ZoomTogglesTheScopeAndAPinchStepsItWithinRange ()
	{
		Level(1);
		Camera scope = Find<Camera>("FPSCamera");
		Run("click StartLevel", "click Zoom", "wait 0.1");
		// Toggling zoom on is expected to set a field of view of 20.
		Assert.Equal(20, scope.fieldOfView);
		Run("pinch 200 180", "wait 0.1");
		// The pinch 200 180 step lowers the field of view by 1 (20 to 19).
		Assert.Equal(19, scope.fieldOfView);
		Run(Enumerable.Repeat("pinch 180 200", 15).ToArray());
		Run("wait 0.1");
		// Fifteen opposite pinches would take 19 to 34, but the result must stop at 30.
		Assert.Equal(30, scope.fieldOfView);
		Run("click Zoom", "wait 0.1");
		Assert.Equal(60, scope.fieldOfView);
	}

	[Fact]
	public void KillingTheTargetsWinsTheLevel ()
	{
		Level(1);
		// Before the level has been won, OpenURL2 prints nothing.
		Assert.Equal("", Run("click OpenURL2"));
		string played = Run("click StartLevel", "wait 1", "click Zoom", "aim zebra1", "click Shoot", "aim zebra2", "click Shoot", "aim zebra3", "click Shoot", "wait 0.5");
		// Half a second after the last shot the win has not yet registered; about 1.5 s later it
		// has.
		Assert.False(Game.win);
		played += Run("wait 0.5", "wait 1");
		Assert.True(Game.win);
		Assert.All(hud, panel => Assert.False(Find<UIPanel>(panel).enabled));
		Assert.False(Find<Collider>("RetryLevel2").enabled);
		float seconds = Mathf.Round(Game.timer);
		// The score is the rounded seconds left × 3 targets × 2; for example, 50 s left gives 300
		// points.
		Assert.Equal("You killed 3 targets with " + seconds + " seconds left: " + seconds * 3 * 2 + " points.", Find<UILabel>("LevelWinDescription").text);
		Assert.False(Screen.lockCursor);
		Assert.False(Find<GunHanddle>("Player").CurrentGun.Zooming);
		Assert.True(Find<UIPanel>("LevelWinGUI").enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("end"));
		// Over the whole winning run, exactly one "PlayOneShot complete" line and one
		// "Interstitial shown" line must be printed.
		Assert.Equal(1, Count(played, "PlayOneShot complete"));
		Assert.Equal(1, Count(played, "Interstitial shown"));
		Assert.Equal("OpenURL market://search?q=hunting\n", Run("click OpenURL2"));
		Run("click NextLevel");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void TimeRunningOutLosesTheLevel ()
	{
		Level(2);
		GameController game = Game;
		// Pressing RetryLevel2 before the end must not reload: the controller is still the same
		// object.
		Run("click RetryLevel2", "wait 0.1");
		Assert.Same(game, Game);
		// After 60 s the level is not yet lost; one more second loses it.
		string played = Run("click StartLevel", "wait 60");
		Assert.False(Game.lose);
		played += Run("wait 1");
		Assert.True(Game.lose);
		Assert.All(hud, panel => Assert.False(Find<UIPanel>(panel).enabled));
		Assert.False(Find<Collider>("NextLevel").enabled);
		Assert.True(Find<UIPanel>("LevelLoseGUI").enabled);
		Assert.False(Screen.lockCursor);
		Assert.Equal(1, PlayerPrefs.GetInt("end"));
		Assert.Equal(1, Count(played, "Interstitial shown"));
		Run("click RetryLevel2", "wait 0.1");
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotSame(game, Game);
		Assert.False(Game.levelStarted);
	}

	[Fact]
	public void RetryReloadsAtAnyTimeAndTheOtherEndButtonsWaitForTheEnd ()
	{
		Level(1);
		GameController game = Game;
		// RetryLevel, unlike RetryLevel2, reloads the level at once, so a new controller appears.
		Run("click RetryLevel", "wait 0.1");
		Assert.NotSame(game, Game);
		// While the level is running, these three inputs print nothing and leave the player in
		// level 1.
		Assert.Equal("", Run("click LoadMenu2", "click OpenURL2", "tap 600 250"));
		Assert.Equal(1, Application.loadedLevel);
		// Setting "end" by hand is enough to make the tap and LoadMenu2 respond.
		PlayerPrefs.SetInt("end", 1);
		Assert.StartsWith("OpenURL market://details?id=com.", Run("tap 600 250"));
		Run("click LoadMenu2", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		// With "end" at 0, LoadMenu2 on level select no longer brings back the main menu.
		PlayerPrefs.SetInt("end", 0);
		Run("click LoadLevelSelect", "click LoadMenu2");
		Assert.False(Find<UIPanel>("MainMenu").enabled);
	}

	[Fact]
	public void EscapeLeavesTheLevelThenQuitsFromTheMenu ()
	{
		Level(1);
		// Escape inside a level goes back to scene 0; a second Escape in the menu prints "Quit"
		// and sets Engine.quit.
		Run("key Escape", "wait 0.1");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(Engine.quit);
		Assert.Equal("Quit\n", Run("key Escape"));
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PromotionsOpenTheStorePageOfTheGameShown ()
	{
		string sign = Run("tap 700 200");
		Assert.StartsWith("OpenURL market://details?id=com.", sign);
		// A single tap at (600, 250) prints the same store line twice.
		Assert.Equal(sign + sign, Run("tap 600 250"));
		Assert.Equal("OpenURL market://search?q=hunting\n", Run("click OpenURL"));

		GameRotator rotator = Find<GameRotator>("GameRotator");
		// The tap is placed before Show, inside the 200 × 300 area given to it. Run() with no
		// commands then collects the line Show printed.
		Engine.tap = new Vector2(430, 260);
		rotator.Show(0, 0, 200, 300);
		string opened = Run();
		Assert.Contains(rotator.links, link => opened == "OpenURL market://details?id=com." + link + "\n");
	}

	[Fact]
	public void MainScalesTheGuiTo800x480AndKeepsTheScreenAwake ()
	{
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// Doubling the 800 × 480 screen should give a resize ratio of 2.
		Screen.width = 1600;
		Screen.height = 960;
		try
		{
			Run("wait 0.1");
			Assert.Equal(new Vector2(2, 2), Helper.resizeRatio);
			// Rect checks against an 800 × 480 layout: centring 200 × 100 gives (800 − 200) / 2 =
			// 300 and (480 − 100) / 2 = 190. The offset rect adds 10 and 20 to the centre, 400 and
			// 240.
			Assert.Equal(new Rect(300, 190, 200, 100), Helper.CenterRect(200, 100));
			Assert.Equal(new Rect(410, 260, 30, 40), Helper.OffsetRect(10, 20, 30, 40));
			GUI.matrix = Matrix4x4.identity;
			Helper.ResizeGUI(800, 480);
			Assert.Equal(Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(2, 2, 1)), GUI.matrix);
			Helper.ResetGUI();
			Assert.Equal(Matrix4x4.identity, GUI.matrix);
			Screen.sleepTimeout = 0;
			Helper.Setup();
			Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		}
		finally
		{
			// Screen size is static, so it is restored even if an assertion fails, to keep later
			// tests at 800 × 480.
			Screen.width = 800;
			Screen.height = 480;
		}
	}

	[Fact]
	public void LoadingSurvivesLoadsAndCoversTheScreenWhileOneLoads ()
	{
		// This draw call covers the whole screen with the loading texture.
		const string cover = "DrawTexture loading (0, 0, 800, 480)";
		Loading loading = Find<Loading>("Loading");
		Run("click LoadLevelSelect");
		Assert.DoesNotContain(cover, Engine.drawn);
		Run("click SelectLevel1");
		// The cover is drawn only while a level is loading, and the same Loading object survives
		// into the new scene.
		Assert.Contains(cover, Engine.drawn);
		Run("wait 0.1");
		Assert.DoesNotContain(cover, Engine.drawn);
		Assert.Same(loading, Find<Loading>("Loading"));
	}

	[Fact]
	public void InventoryEquipsSwapsAndShowsItems ()
	{
		Level(1);
		InvEquipment equipment = Find<InvEquipment>("Player");
		InvGameItem rifle = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.Equal("Hunting Rifle", rifle.baseItem.name);
		// The quality is cast to int so its range of 0 to 11 can be checked.
		Assert.InRange((int)rifle.quality, 0, 11);
		Assert.InRange(rifle.itemLevel, 1, 10);
		Assert.Null(Find<EquipItems>("Player"));
		Transform point = GameObject.Find("WeaponPoint").transform;
		Assert.NotNull(GameObject.Find("RiflePrefab(Clone)"));
		Assert.Equal(point, GameObject.Find("RiflePrefab(Clone)").transform.parent);

		// held is static and can carry over from another test, so it is cleared first.
		UIItemSlot.held = null;
		// The first click picks the rifle up from the weapon slot; the second drops it into
		// storage slot 1 and empties the hand.
		Run("click WeaponSlot", "click StorageSlot1");
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Null(GameObject.Find("RiflePrefab(Clone)"));
		Assert.Same(rifle, Find<UIItemStorage>("Inventory").GetItem(1));
		Assert.Null(UIItemSlot.held);

		// EquipRandomItem should put some weapon in the slot and spawn its attachment's clone.
		Run("click EquipRandomItem", "wait 0.1");
		InvGameItem random = equipment.GetItem(InvBaseItem.Slot.Weapon);
		Assert.NotNull(random);
		Assert.NotNull(GameObject.Find(random.baseItem.attachment.name + "(Clone)"));
	}

	[Fact]
	public void UnknownItemsWarnAndSlotsWithNothingBehindThemHandTheItemBack ()
	{
		Level(1);
		GameObject player = GameObject.Find("Player");
		// An unknown ID prints one warning on the next frame, and the component removes itself.
		player.AddComponent<EquipItems>().itemIDs = new[] { 7 };
		Assert.Equal("Can't resolve the item ID of 7\n", Run("wait 0.1"));
		Assert.Null(player.GetComponent<EquipItems>());

		InvGameItem rifle = Find<InvEquipment>("Player").GetItem(InvBaseItem.Slot.Weapon);
		UIItemSlot.held = rifle;
		// A bare object with both slot types has nothing behind it, so clicking it must leave the
		// held rifle in the hand.
		var loose = new GameObject("loose");
		loose.AddComponent<UIEquipmentSlot>();
		loose.AddComponent<UIStorageSlot>();
		Run("wait 0.1");
		loose.SendMessage("OnClick");
		Assert.Same(rifle, UIItemSlot.held);
	}

	[Fact]
	public void PropsFaceTheirTargetsSpinScrollAndWaypointsDrawGizmos ()
	{
		Level(1);
		Run("click StartLevel", "wait 1", "aim Waypoint2", "wait 1");
		Transform sign = GameObject.Find("Signpost").transform;
		Assert.True(((GameObject.Find("Player").transform.position - sign.position).normalized - sign.forward).magnitude < 0.01f);
		Transform billboard = GameObject.Find("Billboard").transform;
		Vector3 camera = Camera.main.transform.position - billboard.position;
		// The height difference is dropped because the billboard is expected to face the camera
		// only in the horizontal plane.
		camera.y = 0;
		Assert.True((camera.normalized - billboard.forward).magnitude < 0.01f);
		// The windmill's yaw and the river's texture offset are checked after about two seconds of
		// play.
		Assert.InRange(GameObject.Find("Windmill").transform.rotation.eulerAngles.y, 95, 97);
		Assert.InRange(Find<Renderer>("River").materials[0].GetTextureOffset("_MainTex").x, 2.1f, 2.2f);
		// The waypoint gizmo is a red sphere of radius 0.5 drawn at (10, 0, 40).
		Assert.Contains("DrawSphere RGBA(1, 0, 0, 1) (10.00, 0.00, 40.00) 0.5", Engine.drawn);
	}
}
