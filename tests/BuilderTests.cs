using System.IO;
using UnityEngine;
using Xunit;

public class BuilderTests : EngineTest
{
	/// <summary>Pitch of the builder's camera below the horizon, through the mouse, as the player would look.</summary>
	static void LookDown(float degrees, float from = 0)
	{
		Input.SetAxis("Mouse Y", (from - degrees) / 5);
		Host.Frame();
		Input.SetAxis("Mouse Y", 0);
		Host.Frame();
	}

	[Fact]
	public void MouseBreaksPlacesFillsAndCopies()
	{
		Scenes.Builder();
		// Looking 60 degrees down, the ray meets the ground in block (8, 3, 1).
		LookDown(60);
		PlayerScript player = PlayerScript.player;
		Mouse(0, true);
		Mouse(0, false);
		Assert.Same(Block.air, World.GetBlock(new Vector3(8, 3, 1)));
		Mouse(1, true);
		Mouse(1, false);
		Assert.Same(Block.stone, World.GetBlock(new Vector3(8, 3, 1)));

		Key(KeyCode.M);
		Mouse(0, true);
		// At 30 degrees down the ray meets block (8, 3, 3); releasing there clears the box.
		LookDown(30, 60);
		Mouse(0, false);
		Scenes.Run(0.1f);
		for (int z = 1; z <= 3; z++)
			Assert.Same(Block.air, World.GetBlock(new Vector3(8, 3, z)));
		Mouse(1, true);
		LookDown(60, 30);
		Mouse(1, false);
		Scenes.Run(0.1f);
		Assert.Same(Block.stone, World.GetBlock(new Vector3(8, 3, 2)));
		// A press on nothing starts no box, so its release over a block clears nothing.
		LookDown(-10, 60);
		Mouse(0, true);
		LookDown(60, -10);
		Mouse(0, false);
		Scenes.Run(0.1f);
		Assert.Same(Block.stone, World.GetBlock(new Vector3(8, 3, 2)));

		// Turned a quarter to the right, the ray meets the grass of block (9, 3, 0).
		Input.SetAxis("Mouse X", 18);
		Host.Frame();
		Input.SetAxis("Mouse X", 0);
		Mouse(2, true);
		Assert.Same(Block.grass, player.currentBlock);
	}

	[Fact]
	public void SaveAndLoadPanelsUseTheTypedNameAndStopBuilding()
	{
		Scenes.Builder();
		Scenes.Run(0.1f);
		float left = Screen.width / 2 - Screen.width / 10, top = Screen.height / 2 - Screen.height / 12;
		Key(KeyCode.I);
		Host.Frame();
		Assert.False(PlayerScript.player.canBuild);
		Assert.False(CustomMouseLook.canLook);
		Assert.False(Object.FindObjectOfType<PlayerGUI>().crosshair.enabled);
		Scenes.Click(left + 90, top + 40, "Hill");
		Scenes.Click(left + 20, top + 80);
		Scenes.Run(0.04f);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Maps", "Hill", "chunk_info.sav")));
		Assert.True(PlayerScript.player.canBuild);
		Assert.True(CustomMouseLook.canLook);
		Assert.True(Screen.lockCursor);

		World.SetBlock(new Vector3(2, 3, 2), Block.air);
		Key(KeyCode.O);
		Host.Frame();
		Assert.Equal(PlayerGUI.GuiState.Load, PlayerGUI.currentGuiState);
		Scenes.Click(left + 20, top + 80);
		Scenes.Run(0.2f);
		Assert.Same(Block.grass, World.GetBlock(new Vector3(2, 3, 2)));
		Assert.Equal(PlayerGUI.GuiState.None, PlayerGUI.currentGuiState);
	}

	[Fact]
	public void PlayersFlyWalkSprintJumpAndLook()
	{
		Scenes.Builder();
		Scenes.Run(0.1f);
		Transform player = PlayerScript.player.transform;
		// A step one block high from z 3 to 9: walking climbs it and stays on it.
		World world = Object.FindObjectOfType<World>();
		world.StartCoroutine(World.Fill(new Vector3(8, 4, 3), new Vector3(8, 4, 8), Block.stone, world));
		Scenes.Run(0.1f);
		Input.SetAxis("Vertical", 1);
		Scenes.Run(1);
		Assert.InRange(player.position.z, 4.5f, 5.5f);
		Assert.Equal(6, player.position.y, 3);
		Assert.True(player.GetComponent<CharacterController>().isGrounded);
		Input.SetButton("Sprint", true);
		Scenes.Run(1);
		Assert.InRange(player.position.z, 14, 16);
		Input.SetAxis("Vertical", 0);
		Input.SetButton("Jump", true);
		Scenes.Run(0.1f);
		Input.SetButton("Jump", false);
		Assert.True(player.position.y > 5.2f);
		// At twice the frame rate the jump still peaks 1.28 above the ground: 8 at 25 per second squared.
		Scenes.Run(1);
		Time.deltaTime = 0.01f;
		Input.SetButton("Jump", true);
		Scenes.Run(0.05f);
		Input.SetButton("Jump", false);
		float peak = 0;
		for (int frame = 0; frame < 60; frame++, Host.Frame())
			peak = System.Math.Max(peak, player.position.y);
		Assert.InRange(peak, 6.2f, 6.4f);
		Time.deltaTime = 0.02f;

		Input.SetAxis("Mouse X", 10);
		Host.Frame();
		Assert.Equal(50, player.localEulerAngles.y, 3);
		CustomMouseLook.canLook = false;
		Host.Frame();
		Assert.Equal(50, player.localEulerAngles.y, 3);

		NoClipMovement flyer = Scenes.Make("Flyer").AddComponent<NoClipMovement>();
		flyer.speed = 2;
		flyer.vertSpeed = 3;
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Jump", 1);
		Scenes.Run(1);
		Assert.Equal(new Vector3(2, 3, 0), flyer.transform.position);
	}

	[Fact]
	public void SprintingAgainstASideWallInTheAirRunsAlongIt()
	{
		Scenes.Builder();
		World world = Object.FindObjectOfType<World>();
		world.StartCoroutine(World.Fill(new Vector3(10, 4, -16), new Vector3(10, 9, 15), Block.stone, world));
		Scenes.Run(0.2f);
		Transform player = PlayerScript.player.transform;
		Input.SetButton("Sprint", true);
		Input.SetAxis("Horizontal", 1);
		Input.SetAxis("Vertical", 1);
		Input.SetButton("Jump", true);
		Scenes.Run(0.1f);
		Input.SetButton("Jump", false);
		Scenes.Run(0.2f);
		float height = player.position.y;
		Scenes.Run(0.5f);
		Assert.True(height > 5.5f);
		// The view tilts about 10 degrees away from the wall.
		Assert.Equal(10, Camera.main.transform.localEulerAngles.z, 0);
		Assert.Equal(height, player.position.y, 3);
		Assert.InRange(player.position.x, 9.5f, 9.7f);
		// Too slow along the wall, the run ends and the player falls back to the ground.
		Input.SetAxis("Vertical", 0);
		Scenes.Run(1);
		Assert.Equal(5, player.position.y, 2);
		// Along the wall on the ground no run starts, so the view stays level.
		Input.SetAxis("Vertical", 1);
		Scenes.Run(0.5f);
		Assert.Equal(0, Camera.main.transform.localEulerAngles.z, 1);
	}
}
