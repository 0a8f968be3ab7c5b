// The start: does the engine's part and no more. It lays out scene 0 (the menu) and scenes 1–6 (the
// levels) in code, as Unity would load them, runs frames of 1/30 s and takes the player's commands
// from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Play
{
	/// <summary>
	/// The length of one step in seconds. "wait" divides by it, so "wait 2" runs Math.Round(2 /
	/// (1/30)) = 60 steps.
	/// </summary>
	const float frame = 1 / 30f;
	/// <summary>
	/// Level n hunts targets[n - 1], so level 1 is "zebra" and level 6 is "safari". Levels 1 to 5
	/// also use targets[level % 5] as the one other animal, which is never the level's own target.
	/// </summary>
	static readonly string[] targets = { "zebra", "hippo", "elephant", "lion", "rhino", "safari" };
	// Buttons, labels and panels stand here, away from the line of fire.
	static readonly Vector3 ui = new Vector3(0, 500, 0);
	/// <summary>
	/// Eye height for the two level cameras and the weapon point, 1.6 units above the ground.
	/// </summary>
	static readonly Vector3 eye = new Vector3(0, 1.6f, 0);

	/// <summary>
	/// Reads commands until standard input ends or Application.Quit sets Engine.quit.
	/// </summary>
	static void Main ()
	{
		Start();
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>Lays out scene 0 and the loading screen and runs the first frame.</summary>
	public static void Start ()
	{
		// With seven levels, LoadLevel accepts indexes 0 to 6. Index 7 only logs a warning.
		Application.levelCount = 7;
		// Begin removes every object, so anything made before this line would be lost. Build is
		// kept for later LoadLevel calls.
		Engine.Begin(Build);
		// Made after Begin has built scene 0, so it joins that scene.
		Make("Loading").AddComponent<Loading>().loadingTexture = Art("loading");
		// The first step runs Awake and Start on everything built so far.
		Engine.Step(frame);
	}

	public static void Run (string line)
	{
		// Anything after '#' is ignored and runs of spaces count as one, so "tap 10 20 # top"
		// gives ["tap", "10", "20"]. A blank or comment-only line does nothing. A missing argument
		// throws IndexOutOfRangeException.
		string[] word = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (word.Length == 0) return;
		switch (word[0])
		{
			// The click is not done now. Step runs Engine.input after Awake and Start and before
			// Update, then clears it.
			case "click": Engine.input = () => Click(word[1]); break;
			// GUI.Button in this step's OnGUI tests against the tap. The tap is cleared at the end
			// of the step.
			case "tap": Engine.tap = new Vector2(Number(word[1]), Number(word[2])); break;
			case "key":
				// Keys last one step, because Step clears Engine.keys.
				if (Enum.TryParse(word[1], out KeyCode key)) Engine.keys.Add(key);
				else Console.WriteLine("no key " + word[1]);
				break;
			case "pinch":
				// Finger one stays still; finger two moves so that the gap goes from FROM to TO.
				Engine.touches = new[] { new Touch(), new Touch { position = new Vector2(Number(word[2]), 0), deltaPosition = new Vector2(Number(word[2]) - Number(word[1]), 0) } };
				break;
			case "aim":
				// Takes the first object with that name, in creation order.
				GameObject target = GameObject.Find(word[1]);
				if (target == null) Console.WriteLine("no object " + word[1]);
				else GameObject.Find("FPSCamera").transform.LookAt(target.transform);
				// Aiming also selects it, as the editor would, so that its gizmos draw.
				Engine.selected = target;
				// Aiming does not run a step. The new aim first counts in the next step.
				return;
			case "wait":
				// A negative or tiny time rounds to zero or less, and then no steps run.
				for (int i = (int)Math.Round(Number(word[1]) / frame); i > 0; i--) Engine.Step(frame);
				return;
			// Prints the state without running a step.
			case "show": Show(); return;
			default: Console.WriteLine("unknown command " + word[0]); return;
		}
		// Every command that ends in break runs exactly one step, so its input is seen in that
		// step.
		Engine.Step(frame);
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same in any locale. Text that is not a number
	/// throws FormatException.
	/// </summary>
	static float Number (string text) => float.Parse(text, CultureInfo.InvariantCulture);

	static void Click (string name)
	{
		// Names repeat: "LoadMenu2" is both under LevelWinGUI and under LevelLoseGUI. So the
		// search keeps every object with that name that has a collider.
		GameObject[] named = Engine.objects.Where(go => go.name == name && go.GetComponent<Collider>() != null).ToArray();
		// The first one whose collider is enabled wins, in creation order.
		GameObject button = named.FirstOrDefault(go => go.GetComponent<Collider>().enabled);
		// SendMessage calls OnClick on every component of that object that has one.
		if (button != null) button.SendMessage("OnClick");
		else Console.WriteLine(named.Length == 0 ? "no button " + name : name + ": its collider is off");
	}

	static void Show ()
	{
		Console.WriteLine("level " + Application.loadedLevel + ", end " + PlayerPrefs.GetInt("end") + ", cursor locked " + Screen.lockCursor
			+ ", sleep timeout " + Screen.sleepTimeout + ", held " + (UIItemSlot.held?.ToString() ?? "nothing"));
		foreach (GameObject go in Engine.objects)
		{
			Console.WriteLine(go.name + " [" + go.tag + "] at " + go.transform.position + " turned " + go.transform.rotation.eulerAngles);
			// Transform is skipped. Its position and rotation are printed on the line above.
			foreach (Component c in go.GetComponents<Component>().Where(c => !(c is Transform)))
				Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields()
					.Where(f => f.Name != "name" && Simple(f.FieldType)).Select(f => " " + f.Name + "=" + Text(f.GetValue(c)))));
		}
		Console.WriteLine("drawn: " + string.Join("; ", Engine.drawn));
	}

	/// <summary>Types that print as text of their own: numbers, strings, enums, vectors, items, and arrays of them.</summary>
	static bool Simple (Type type) => type.IsArray ? Simple(type.GetElementType())
		: type.GetMethod("ToString", Type.EmptyTypes).DeclaringType is Type declared && declared != typeof(object) && declared != typeof(ValueType);

	/// <summary>
	/// Arrays print their elements recursively, and null prints as "-". So a two-slot array with
	/// one empty slot prints as "[Shotgun (Plain, level 3), -]".
	/// </summary>
	static string Text (object value) => value is Array array ? "[" + string.Join(", ", array.Cast<object>().Select(Text)) + "]" : value?.ToString() ?? "-";

	static void Build (int level)
	{
		// Engine calls Build with index 0 from Begin and with the loaded index after each
		// LoadLevel.
		if (level == 0) Menu();
		else Level(level);
	}

	static void Menu ()
	{
		Make("Main").AddComponent<Main>().skin = new GUISkin();
		Make("mainmenuad").AddComponent<mainmenuad>();
		adscript ad = Make("adscript").AddComponent<adscript>();
		ad.ad1 = Style("ad1");
		ad.ad2 = Style("ad2");
		ad.ad3 = Style("ad3");
		ad.sign = Style("sign");
		GameRotator rotator = Make("GameRotator").AddComponent<GameRotator>();
		rotator.images = new[] { Art("game1"), Art("game2"), Art("game3") };
		rotator.links = new[] { "example.game1", "example.game2", "example.game3" };
		rotator.imageStyle = Style("image");

		// The main menu starts shown and the level list hidden.
		GameObject main = Panel("MainMenu", true);
		Button<LoadLevelSelect>("LoadLevelSelect", main);
		Button<OpenURL>("OpenURL", main).url = "market://search?q=hunting";
		GameObject select = Panel("LevelSelect", false);
		// Buttons SelectLevel1 to SelectLevel6 carry the level index 1 to 6.
		for (int i = 1; i <= 6; i++) Button<SelectLevel>("SelectLevel" + i, select).level = i;
		Button<LoadMenu>("LoadMenu", select);
		Button<LoadMenu2>("LoadMenu2", select);
	}

	static void Level (int level)
	{
		string target = targets[level - 1];
		// Both cameras are tagged "MainCamera", but this one starts disabled. So Camera.main, the
		// first enabled tagged camera, is ObjectiveCamera at first.
		Camera fps = Make("FPSCamera", eye).AddComponent<Camera>();
		fps.enabled = false;
		fps.gameObject.tag = "MainCamera";
		Make("GunView", eye).AddComponent<Camera>().enabled = false;
		GameObject objectiveCamera = Make("ObjectiveCamera", new Vector3(0, 3, 20));
		objectiveCamera.AddComponent<Camera>();
		objectiveCamera.tag = "MainCamera";

		GameController game = Make("GameController").AddComponent<GameController>();
		game.targetName = target;
		// Matches the animals made below: three of the target for levels 1 to 5, five animals for
		// the safari.
		game.targetAmount = target == "safari" ? 5 : 3;
		game.timer = 60;
		game.completeMusic = new AudioClip { name = "complete" };
		game.camera1 = fps;
		game.loading = Style("loading");
		game.gameObject.AddComponent<AudioSource>();

		GameObject player = Make("Player");
		player.AddComponent<GunHanddle>();
		InvEquipment equipment = player.AddComponent<InvEquipment>();
		// Set before the next step, when Awake and Start run, so the component already sees item
		// 0, the "Hunting Rifle" added to the database further down.
		player.AddComponent<EquipItems>().itemIDs = new[] { 0 };
		Make("WeaponPoint", eye, player).AddComponent<InvAttachmentPoint>().slot = InvBaseItem.Slot.Weapon;

		// A square route ahead of the player; three of the target and one other, or five for the safari.
		GameObject route = Make("Pathing");
		route.AddComponent<Pathing>();
		Vector3[] corners = { new Vector3(-10, 0, 20), new Vector3(10, 0, 20), new Vector3(10, 0, 40), new Vector3(-10, 0, 40) };
		for (int i = 0; i < corners.Length; i++) Make("Waypoint" + i, corners[i], route).AddComponent<Waypoint>().num = i;
		// Level 1 gives zebra, zebra, zebra, hippo. The safari gives the first five names, zebra
		// to rhino.
		string[] kinds = target == "safari" ? targets.Take(5).ToArray() : new[] { target, target, target, targets[level % 5] };
		GameObject firstTarget = null;
		for (int i = 0; i < kinds.Length; i++)
		{
			// Named zebra1, zebra2 and so on, 4 units apart along x from -8, at z = 30. For four
			// animals that is -8, -4, 0, 4.
			GameObject animal = Make(kinds[i] + (i + 1), new Vector3(-8 + 4 * i, 0, 30));
			// In the safari every animal carries the "safari" tag. Elsewhere each carries its own
			// kind, so the extra animal's tag differs from the target's.
			animal.tag = target == "safari" ? target : kinds[i];
			AnimalController controller = animal.AddComponent<AnimalController>();
			controller.waypointParent = route;
			// With the gun's damage of 1, an elephant takes two hits.
			controller.maxHp = kinds[i] == "elephant" ? 2 : 1;
			controller.hitAnimation = "hit";
			controller.deathAnimation = "death";
			controller.idleAnimation = "idle";
			controller.runanim = "run";
			animal.AddComponent<CharacterController>().radius = 1;
			animal.AddComponent<Animation>();
			// The camera's objective target is the first animal made, which is always of the
			// level's own kind.
			if (firstTarget == null) firstTarget = animal;
		}

		UIController controls = Make("UIController").AddComponent<UIController>();
		controls.skin = new GUISkin();
		controls.objectiveCamera = objectiveCamera;
		controls.objectiveTarget = firstTarget;

		GameObject briefing = Panel("PreLevelGUI", true);
		Label("ObjectiveTitle", briefing);
		Label("AnimalNameLabel", briefing);
		Label("AnimalBio", briefing);
		Button<StartLevel>("StartLevel", briefing);
		Button<LoadMenu>("LoadMenu", briefing);
		GameObject timer = Panel("TimerPanel", false);
		Label("TimerLabel", timer);
		Label("LevelLabel", timer);
		Label("ObjectiveLabel", Panel("LevelObjectivePanel", false));
		// The zoom and retry buttons hang under a bottom-left anchor, and the shoot button under a
		// bottom-right one. All of them sit at the ui point.
		GameObject left = Panel("Zoom Panel", false, Make("Bottom Left Anchor", ui));
		Button<Zoom>("Zoom", left);
		Button<RetryLevel>("RetryLevel", left);
		Button<Shoot>("Shoot", Panel("Shoot Panel", false, Make("Bottom Right Anchor", ui)));
		GameObject win = Panel("LevelWinGUI", false);
		Label("LevelWinDescription", win).text = "You killed {num_kills} targets with {num_seconds} seconds left: {point_value} points.";
		Button<NextLevel>("NextLevel", win);
		Button<LoadMenu2>("LoadMenu2", win);
		Button<OpenURL2>("OpenURL2", win).url = "market://search?q=hunting";
		GameObject lose = Panel("LevelLoseGUI", false);
		Button<RetryLevel2>("RetryLevel2", lose);
		Button<LoadMenu2>("LoadMenu2", lose);
		adscript2 ad = Make("adscript2").AddComponent<adscript2>();
		ad.ad1 = Style("ad1");
		ad.ad2 = Style("ad2");
		ad.ad3 = Style("ad3");
		ad.sign = Style("sign");

		InvDatabase database = Make("ItemDatabase").AddComponent<InvDatabase>();
		// An item's ID is its index in the first database: 0 for the rifle, 1 for the shotgun.
		database.items.Add(Item("Hunting Rifle", "RiflePrefab"));
		database.items.Add(Item("Shotgun", "ShotgunPrefab"));
		GameObject inventory = Make("Inventory", ui);
		Button<EquipRandomItem>("EquipRandomItem", inventory).equipment = equipment;
		UIEquipmentSlot weaponSlot = Button<UIEquipmentSlot>("WeaponSlot", inventory);
		weaponSlot.equipment = equipment;
		weaponSlot.slot = InvBaseItem.Slot.Weapon;
		UIItemStorage storage = inventory.AddComponent<UIItemStorage>();
		// Set before Awake, which sizes the storage array from this value. Four places exist, but
		// only places 0 and 1 get a slot button.
		storage.maxItemCount = 4;
		for (int i = 0; i < 2; i++)
		{
			UIStorageSlot slot = Button<UIStorageSlot>("StorageSlot" + i, inventory);
			slot.storage = storage;
			slot.slot = i;
		}

		Make("Signpost", new Vector3(4, 0, -6)).AddComponent<LookAtBehaviour>().Target = player.transform;
		Make("Billboard", new Vector3(-4, 0, -6)).AddComponent<LookAtCameraBehaviour>();
		Make("Windmill", new Vector3(0, 12, -30)).AddComponent<RotateBehaviour>().RotationAmount = new Vector3(0, 45, 0);
		GameObject river = Make("River", new Vector3(0, 0, -12));
		// Material prints its texture offsets, so "show" lists the river's offsets.
		river.AddComponent<Renderer>().materials = new[] { new Material() };
		river.AddComponent<ScrollBehaviour>();
	}

	static GameObject Make (string name, Vector3 position = default, GameObject parent = null)
	{
		var go = new GameObject(name);
		// The position is set before the parent. The parent setter keeps the world position, so
		// position is always in world terms.
		go.transform.position = position;
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Panel (string name, bool shown, GameObject parent = null)
	{
		GameObject panel = Make(name, ui, parent);
		// A disabled panel counts as hidden.
		panel.AddComponent<UIPanel>().enabled = shown;
		return panel;
	}

	static T Button<T> (string name, GameObject panel) where T : MonoBehaviour, new()
	{
		GameObject button = Make(name, ui, panel);
		// The collider is what Click looks for. Disabling it makes the button report that its
		// collider is off.
		button.AddComponent<BoxCollider>();
		return button.AddComponent<T>();
	}

	static UILabel Label (string name, GameObject panel) => Make(name, ui, panel).AddComponent<UILabel>();

	static InvBaseItem Item (string name, string prefab) => new InvBaseItem
		{ name = name, slot = InvBaseItem.Slot.Weapon, minItemLevel = 1, maxItemLevel = 10, attachment = Make(prefab, new Vector3(0, -100, 0)) };

	static GUIStyle Style (string name) => new GUIStyle { name = name };

	static Texture2D Art (string name) => new Texture2D { name = name };
}
