/*
 * Builds each scene's objects in code when SceneManager reports the scene loaded, and gives the
 * example driver its input helpers. Load hooks Build onto sceneLoaded; Build picks the scene
 * method, which makes objects with Make, With, Cube and Hidden and wires their fields. Ground and
 * EmptyWorld reset World's static chunk state and run frames through Host.Frame so coroutines and
 * new components get their turn before the caller goes on, and Run and Click also move the game on
 * only through Host.Frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using AC.TimeOfDaySystemFree;
using S_Inventory;

/// <summary>
/// Builds the objects the engine would load for each scene, with the names and components the
/// scripts look up; missing art is blank textures and materials.
/// </summary>
public static class Scenes
{
	/// <summary>Runs frames until the given seconds of game time have passed.</summary>
	public static void Run(float seconds)
	{
		// Half a frame is taken off so float rounding neither adds nor drops a frame: if each
		// frame adds a deltaTime of 0.1 from time 0, Run(0.1f) gives end 0.05 and exactly one
		// frame runs.
		float end = Time.time + seconds - Time.deltaTime / 2;
		while (Time.time < end) Host.Frame();
	}

	/// <summary>A mouse click at a GUI point (pixels from the top left), typing text first.</summary>
	public static void Click(float x, float y, string text = "", int button = 0)
	{
		// GUI points count y down from the top and mouse positions count up from the bottom, so y
		// is flipped: on a 600-pixel-high screen a click at y 100 becomes 500.
		Input.mousePosition = new Vector3(x, Screen.height - y, 0);
		Input.SetMouseButton(button, true);
		Host.Frame();
		// The text comes one frame after the press, so a text field the press focused takes it;
		// the button is let go on the third frame.
		Input.inputString = text;
		Host.Frame();
		Input.SetMouseButton(button, false);
		Host.Frame();
	}

	/// <summary>
	/// Guards the sceneLoaded subscription, so a second Load does not add another handler and build
	/// the scene twice.
	/// </summary>
	static bool building;

	/// <summary>Loads the named scene, which is then built as the engine would load it.</summary>
	public static void Load(string name)
	{
		if (!building)
			SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
		building = true;
		SceneManager.LoadScene(name);
	}

	/// <summary>Builds the named scene: "Main", "Builder", "ModelEditor" or "Menu".</summary>
	static void Build(string name)
	{
		// Any other scene name builds nothing.
		if (name == "Main") MainScene();
		if (name == "Builder") Builder();
		if (name == "ModelEditor") ModelEditor();
		if (name == "Menu") Menu();
	}

	public static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		if (parent != null) go.transform.SetParent(parent);
		return go;
	}

	static T With<T>(string name, Transform parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	static Texture[] Textures(int count, Func<int, string> name)
	{
		Texture[] textures = new Texture[count];
		// Blank textures that carry only a name, for scripts that pick textures by name.
		for (int i = 0; i < count; i++) textures[i] = new Texture2D { name = name(i) };
		return textures;
	}

	static GameObject Cube(string name, Vector3 position, string tag, Transform parent = null)
	{
		GameObject go = Make(name, parent, tag);
		go.transform.position = position;
		// Only a renderer and a box collider are added; the collider's default size is one unit
		// centred on the position, so a cube at y 4.5 fills 4 to 5.
		go.AddComponent<MeshRenderer>();
		go.AddComponent<BoxCollider>();
		return go;
	}

	static GameObject Hidden(string name, Transform parent = null)
	{
		GameObject go = Make(name, parent);
		// Deactivated before any component is added, so their Awake waits until the object is
		// switched on.
		go.SetActive(false);
		return go;
	}

	/// <summary>A grass ground of 2 x 2 chunks four blocks deep, top at y 4, and CHUNKPARENT/CHUNKPARENT2 for loaded chunks.</summary>
	public static World Ground()
	{
		World world = EmptyWorld();
		// CHUNKPARENT2 sits under CHUNKPARENT, which MainScene finds by the path
		// CHUNKPARENT/CHUNKPARENT2.
		Make("CHUNKPARENT2", Make("CHUNKPARENT").transform);
		// From x 0 to 31 and z -16 to 15 is 32 by 32 blocks, and y 0 to 3 is four layers.
		world.StartCoroutine(World.Fill(new Vector3(0, 0, -16), new Vector3(31, 3, 15), Block.grass, world));
		// The Fill coroutine advances only as frames run, so the ground is built over these
		// frames, not at the StartCoroutine call.
		for (int i = 0; i < 12; i++) Host.Frame();
		return world;
	}

	/// <summary>A World with its chunk prefab and no chunks.</summary>
	public static World EmptyWorld()
	{
		// The chunk list and chunkFab are static, so they are reset here or chunks of an earlier
		// world would stay in the list.
		World.chunks.Clear();
		World.chunkFab = null;
		GameObject chunkFab = Host.Prefab("Chunk");
		chunkFab.tag = "Voxel";
		chunkFab.AddComponent<Chunk>();
		chunkFab.AddComponent<MeshFilter>();
		chunkFab.AddComponent<MeshCollider>();
		chunkFab.AddComponent<MeshRenderer>();
		// Inactive while its fields are set, so that Awake sees them, as when a scene loads.
		GameObject worldObject = Hidden("World");
		World world = worldObject.AddComponent<World>();
		world.theChunkFab = chunkFab;
		worldObject.SetActive(true);
		// One frame lets the new World start before it is returned.
		Host.Frame();
		return world;
	}

	static GameObject Camera(Transform parent, Vector3 localPosition)
	{
		// Tagged MainCamera so Camera.main finds it.
		GameObject cam = Make("Main Camera", parent, "MainCamera");
		cam.AddComponent<Camera>();
		cam.transform.localPosition = localPosition;
		return cam;
	}

	/// <summary>The mobile game, its player standing on the ground at (8, 5, 0).</summary>
	public static void MainScene()
	{
		Ground();
		// KeepWorld goes on the chunk parent, its p2 the child Ground made.
		KeepWorld keepWorld = GameObject.Find("CHUNKPARENT").AddComponent<KeepWorld>();
		keepWorld.p2 = GameObject.Find("CHUNKPARENT/CHUNKPARENT2");
		// The names matter: InventoryManager.AddItem finds the skill bar by the name "SkillBarC#".
		With<InventoryManager>("InventoryManagerC#");
		With<SkillBar>("SkillBarC#");
		With<InventoryUI>("InventoryUI");
		With<FPTouchController>("FPTouchController");
		With<Ads>("Ads");
		Make("ARM").AddComponent<Animator>();

		GameObject canvas = Make("Canvas");
		canvas.AddComponent<CoinManager>().coinT = With<Text>("Coins", canvas.transform);
		ShowImage showImage = canvas.AddComponent<ShowImage>();
		showImage.theImage = With<Image>("Image", canvas.transform).gameObject;
		showImage.NewTexture = new Sprite[] { new Sprite(), new Sprite(), new Sprite() };

		Health health = With<Health>("HealthBar");
		health.healthBar = Make("HealthFill", health.transform);
		health.fishC = With<Text>("Fish", health.transform);

		GameObject[] blocks = new GameObject[21];
		// One prefab for each block index from 0 to 20, named by ItemName.
		for (int i = 0; i < blocks.Length; i++) blocks[i] = Host.Prefab(ItemName(i));

		GameObject player = Make("FPTouchPlayer", null, "Player");
		player.transform.position = new Vector3(8, 5, 0);
		player.AddComponent<CharacterController>();
		Player script = player.AddComponent<Player>();
		script.blocks = blocks;
		script.loadingBar = Make("LoadingBar", canvas.transform);
		script.mineButton = Make("MineButton", canvas.transform);
		script.forestPanel = Make("ForestPanel", canvas.transform);
		script.forestText = With<Text>("ForestText", canvas.transform).gameObject;
		script.pickAxeB = Host.Prefab("Stone Pickaxe");
		Equipt equipt = player.AddComponent<Equipt>();
		equipt.block = Make("HeldBlock", player.transform);
		equipt.pickaxe = Make("HeldPickaxe", player.transform);
		equipt.axe = Make("HeldAxe", player.transform);
		foreach (GameObject held in new[] { equipt.block, equipt.pickaxe, equipt.axe }) held.AddComponent<MeshRenderer>();
		// Named by ItemName as well, so they match the block prefabs index for index.
		equipt.blocks = Textures(21, ItemName);
		equipt.materials = Textures(7, i => new[] { "Bronze", "Stone", "Iron", "Emerald", "Diamond", "Sapphire", "Rainbow" }[i]);
		Level level = player.AddComponent<Level>();
		level.levelPanel = Make("LevelPanel", canvas.transform);
		level.levelText = With<Text>("LevelText", canvas.transform).gameObject;
		level.fence = Make("Fence");
		player.AddComponent<Ads>();
		player.AddComponent<Jump>();
		// The player turns by X and the camera pitches by Y, as in the Builder.
		player.AddComponent<FPTMouseLook>().axes = FPTMouseLook.RotationAxes.MouseX;
		player.AddComponent<FPTController>();
		jetPack2 jetPack = player.AddComponent<jetPack2>();
		// The jet pack panel starts inactive, so its JetPack component wakes only when the panel
		// is shown.
		jetPack.jetPackUI = Hidden("JetPackUI", canvas.transform);
		jetPack.jetPackUI.AddComponent<JetPack>();
		GameObject cam = Camera(player.transform, new Vector3(0, 0.8f, 0));
		cam.AddComponent<FPTMouseLook>().axes = FPTMouseLook.RotationAxes.MouseY;
		FPTHeadBob headBob = cam.AddComponent<FPTHeadBob>();
		headBob.headBobEnabled = true;
		headBob.headBobDistance = new Vector2(0.1f, 0.05f);

		GameObject spin = Hidden("SpinGame", canvas.transform);
		level.spinGame = spin;
		SpinGame spinGame = spin.AddComponent<SpinGame>();
		spinGame.blockimg = With<RawImage>("BlockImage", spin.transform).gameObject;
		spinGame.levelUpBlock = Hidden("LevelUpBlock", spin.transform);

		Inits inits = With<Inits>("Inits");
		inits.theitem = Host.Prefab("Bronze Pickaxe").transform;
		inits.forestPanel = script.forestPanel;
		inits.forestText = script.forestText;

		MineIsland mine = With<MineIsland>("MineIsland");
		// A 6 by 4 floor: i % 6 gives x 137 to 142 and i / 6 gives z -10 to -7, so block 13 sits
		// at (138, 632.5, -8) with its top at 633.
		mine.blocks = new GameObject[24];
		// Under the portal's destination (140, 634, -9), so the player lands on the mine.
		for (int i = 0; i < 24; i++) mine.blocks[i] = Cube("MineBlock", new Vector3(137 + i % 6, 632.5f, -10 + i / 6), "Voxel2", mine.transform);
		mine.itemTextures = Textures(20, i => i.ToString());
		mine.upgradeMineButton = Make("UpgradeMineButton", canvas.transform);
		mine.upgradeMinePanel = Hidden("UpgradeMinePanel", canvas.transform);
		// The three upgrade buttons are children of the hidden panel, so they show only with it.
		mine.buttonsU = new[] { Make("Upgrade1", mine.upgradeMinePanel.transform), Make("Upgrade2", mine.upgradeMinePanel.transform), Make("Upgrade3", mine.upgradeMinePanel.transform) };

		// The forest, where Inits.TeleportToForest puts the player at (75, 16, -160): a floor and the Tree beside them.
		Cube("ForestFloor", new Vector3(75, 14.5f, -160), "Untagged").GetComponent<BoxCollider>().size = new Vector3(10, 1, 10);
		// The Tree stands on the forest floor, whose top is at 15, and fills 15 to 16.
		Cube("Tree", new Vector3(77, 15.5f, -160), "Tree").AddComponent<Tree>();
		// The water cube rests on the ground's top at y 4, at x 26 inside the ground.
		Cube("Water", new Vector3(26, 4.5f, 0), "Water");
		// The portal is 10 ahead of the player in z and shares the Player's mine button.
		Portal portal = Cube("Portal", new Vector3(8, 5, 10), "Untagged").AddComponent<Portal>();
		portal.mineButton = script.mineButton;

		Pet pet = Cube("Pet", new Vector3(4, 5, 0), "Pet").AddComponent<Pet>();
		pet.petTexture = new Material();
		pet.dog = pet.gameObject;
		pet.buyText = Make("PetText", pet.transform);
		pet.buyText.AddComponent<TextMesh>();
		pet.panelP = Hidden("PetPanel", canvas.transform);
		pet.dogName = With<Text>("DogName", pet.panelP.transform);

		GetCoins getCoins = With<GetCoins>("GetCoins");
		getCoins.thePanel = Hidden("CoinsPanel", canvas.transform);
		PickaxePanel pickaxePanel = With<PickaxePanel>("PickaxePanel", canvas.transform);
		pickaxePanel.pickaxePanel = pickaxePanel.gameObject;
		pickaxePanel.itemA = Host.Prefab("Diamond Pickaxe").transform;
		With<CrossP>("CrossP", canvas.transform);
		With<GUISettings>("GUISettings");
		With<DebugCommands>("DebugCommands");
		With<MenuFunctions>("MenuFunctions");
		EnableCart cart = With<EnableCart>("Cart");
		// The cart's TrackCart starts disabled and its Rigidbody is frozen on every axis.
		cart.gameObject.AddComponent<ZenFulcrum.Track.TrackCart>().enabled = false;
		cart.gameObject.AddComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
		cart.track1 = With<ZenFulcrum.Track.Track>("Track1");
		cart.coasterAd = Hidden("CoasterAd", canvas.transform);
		cart.rainbowPickaxe = Host.Prefab("Rainbow Pickaxe").transform;

		GameObject sky = Make("Sky");
		sky.AddComponent<TimeOfDayManager>();
		sky.AddComponent<DisplayTime>().timeText = With<Text>("Clock", canvas.transform);
		sky.AddComponent<Example_TOD_Night_Particles>()._particleSystem = sky.AddComponent<ParticleSystem>();
	}

	/// <summary>A block's item name as src/Equipt.cs reads it: "Stonebrick", and "Dec 1" to "Dec 7" for the decorative blocks.</summary>
	static string ItemName(int index)
	{
		// Stonebrick is checked first, so it keeps its fixed name even if its index is at or past
		// dec1; indexes from dec1 on count up from "Dec 1", dec1 + 6 giving "Dec 7"; any other
		// index takes the block's own name.
		if (index == Block.stonebrick.index) return "Stonebrick";
		return index >= Block.dec1.index ? "Dec " + (index - Block.dec1.index + 1) : Block.GetBlock((byte)index).name;
	}

	/// <summary>The start menu, with the menu buttons' functions.</summary>
	public static void Menu()
	{
		// The Play text is its own object, given to MENU as buttonText.
		With<MENU>("MENU").buttonText = With<Text>("PlayText");
		With<MenuFunctions>("MenuFunctions");
		With<Ads>("Ads");
	}

	/// <summary>The desktop builder: its player stands on the ground at (8.5, 5, 0).</summary>
	public static void Builder()
	{
		Ground();
		// The GUI state is static, so it is set to None here whatever an earlier scene left.
		PlayerGUI.currentGuiState = PlayerGUI.GuiState.None;
		GameObject player = Make("FPTouchPlayer", null, "Player");
		player.transform.position = new Vector3(8.5f, 5, 0);
		player.AddComponent<CharacterController>();
		PlayerScript script = player.AddComponent<PlayerScript>();
		script.buildDistance = 10;
		script.currentBlock = Block.stone;
		player.AddComponent<PlayerGUI>().crosshair = With<GUITexture>("Crosshair");
		PlayerMovment movement = player.AddComponent<PlayerMovment>();
		movement.horizontalSpeed = 5;
		movement.verticalSpeed = 5;
		movement.sprintSpeed = 10;
		movement.jumpHeigt = 8;
		movement.gravity = 25;
		movement.maxFallSpeed = 20;
		movement.wallRunTime = 2;
		movement.wallRunCoolDown = 1;
		movement.cameraRotateAmount = 5.7f;
		movement.cameraRotateSpeed = 0.1f;
		// As in MainScene, the player yaws and the camera pitches.
		player.AddComponent<CustomMouseLook>().axes = FPTMouseLook.RotationAxes.MouseX;
		GameObject cam = Camera(player.transform, new Vector3(0, 0.8f, 0));
		cam.AddComponent<CustomMouseLook>().axes = FPTMouseLook.RotationAxes.MouseY;
	}

	/// <summary>The model editor over a floor at y 0, its camera looking down at the origin.</summary>
	public static void ModelEditor()
	{
		// ModelChunk.Start adds each chunk to this static list, so it is emptied before a new
		// editor starts.
		ModelWorld.chunks.Clear();
		// The static editor state starts in Edit, building single voxels.
		ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Edit;
		ModelEditorGUI.buildMode = 0;
		GameObject chunkFab = Host.Prefab("ModelChunk");
		chunkFab.AddComponent<ModelChunk>();
		chunkFab.AddComponent<MeshFilter>();
		chunkFab.AddComponent<MeshCollider>();
		chunkFab.AddComponent<MeshRenderer>();
		Make("ModelEditorPlayer").AddComponent<ModelEditorPlayer>().chunkFab = chunkFab;
		With<ModelEditorGUI>("ModelEditorGUI");
		// The floor fills x 0 to 16 and z 0 to 16 with its top at y 0.
		BoxCollider floor = Cube("Floor", new Vector3(8, -0.5f, 8), "Untagged").GetComponent<BoxCollider>();
		floor.size = new Vector3(16, 1, 16);
		GameObject cam = Camera(null, new Vector3(0.5f, 5, 0.5f));
		// Turned 90 degrees about x, the camera looks straight down from (0.5, 5, 0.5), so the
		// screen centre falls on the floor near (0.5, 0, 0.5).
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
	}
}
