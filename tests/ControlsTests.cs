/*
 * Runs whole scenes through the engine host and checks what the player sees: menu countdowns and
 * scene changes, touch walking and turning, the touch-control settings and buttons, the clock with
 * its night particles, and the animation mixing action. Each test feeds input for a frame or a
 * span of time, then reads scene objects, PlayerPrefs or saved files. Every test gets fresh data
 * folders, so PlayerPrefs and saved maps start empty, which the first menu press relies on.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using AC.TimeOfDaySystemFree;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using Xunit;

/// <summary>Menus, touch controls, the time of day and the animation action.</summary>
public class ControlsTests : EngineTest
{
	[Fact]
	public void MenusCountDownAndLoadTheirScenes()
	{
		Scenes.Load("Menu");
		// After 0.1 s of a five-second countdown the label still shows 5; five more seconds finish
		// it.
		Scenes.Run(0.1f);
		MENU menu = Object.FindObjectOfType<MENU>();
		Assert.Equal("LOADING ... 5", menu.buttonText.text);
		Scenes.Run(5);
		Assert.Equal("PLAY!", menu.buttonText.text);
		// On this first press, with no "Played" key in the fresh PlayerPrefs, the menu opens
		// CharDesign.
		menu.pressedButton();
		Assert.Equal("CharDesign", SceneManager.GetActiveScene().name);

		// Loading Menu again keeps PlayerPrefs on disk, so this second press leads to Menu2
		// instead.
		Scenes.Load("Menu");
		Scenes.Run(0.1f);
		Object.FindObjectOfType<MENU>().pressedButton();
		Assert.Equal("Menu2", SceneManager.GetActiveScene().name);
		Assert.Equal(1, PlayerPrefs.GetInt("Played"));

		Scenes.Load("Menu");
		Host.Frame();
		Object.FindObjectOfType<MenuFunctions>().PlaySkyBlock();
		Assert.Contains("AD", UnityEngine.Analytics.Analytics.events);
		Scenes.Run(0.1f);
		Object.FindObjectOfType<MenuFunctions>().PlayMineCart();
		Assert.Equal("MineCart", SceneManager.GetActiveScene().name);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Maps", "Map1", "chunk_info.sav")));
		Assert.Null(GameObject.Find("FPTouchPlayer"));
		Assert.NotNull(GameObject.Find("CHUNKPARENT"));

		Scenes.Load("Main");
		Host.Frame();
		// In Main, a click 50 pixels right of the top centre returns to the menu.
		Scenes.Click(Screen.width / 2 + 50, 25);
		Assert.Equal("Menu", SceneManager.GetActiveScene().name);
		Assert.NotNull(Object.FindObjectOfType<MENU>());
	}

	[Fact]
	public void TouchesMoveAndTurnThePlayer()
	{
		StartGame();
		Transform player = GameObject.Find("FPTouchPlayer").transform;
		Transform cam = Camera.main.transform;
		// A drag on the right turns the player and pitches the camera up.
		Touches(Finger(2, 600, 300, TouchPhase.Began));
		// The Moved touch's delta of (2, 10) gives a 14 degree yaw and a camera pitch of 300,
		// which is 60 degrees up.
		Touches(Finger(2, 602, 310, TouchPhase.Moved, 2, 10));
		Touches(Finger(2, 602, 310, TouchPhase.Ended));
		Assert.Equal(new Vector3(0, 14, 0), player.localEulerAngles);
		Assert.Equal(300, cam.localEulerAngles.x, 3);

		// The joystick finger begins in the bottom 15% of the screen, which the game leaves to
		// the controls. Looking up, the walk stays level, the head bobbing.
		Touches(Finger(1, 100, 40, TouchPhase.Began));
		// Holding the finger 50 pixels above where it began walks the player forward about 3 units
		// in one second.
		Touches(Finger(1, 100, 90, TouchPhase.Moved));
		Scenes.Run(1);
		Assert.InRange(player.position.z, 2.8f, 3.2f);
		Assert.Equal(5, player.position.y, 2);
		Assert.NotEqual(new Vector3(0, 0.8f, 0), cam.localPosition);
		// Input drops an ended touch after its frame, so the next frame has no joystick and the
		// player stands still.
		Touches(Finger(1, 100, 90, TouchPhase.Ended));
		float z = player.position.z;
		Host.Frame();
		Assert.Equal(z, player.position.z);

		// With guiOpen set, even a fresh joystick finger moves nothing.
		player.GetComponent<FPTMouseLook>().guiOpen = true;
		Touches(Finger(3, 100, 100, TouchPhase.Began));
		Touches(Finger(3, 100, 200, TouchPhase.Moved));
		Scenes.Run(0.5f);
		Assert.Equal(z, player.position.z);
	}

	[Fact]
	public void SettingsSwitchTheJoystickAndButtonsKeepTheirTouchState()
	{
		StartGame();
		// These clicks on the left settings switch the joystick, after which a touch at 220, 120
		// reads as full right.
		Scenes.Click(50, 25);
		Scenes.Click(75, 130);
		Touches(Finger(1, 220, 120, TouchPhase.Began));
		Assert.Equal(new Vector2(1, 0), (Vector2)(Vector3)FPTouchControllerValue.Joystick);
		Touches(Finger(1, 220, 120, TouchPhase.Ended));
		// The right-hand settings change the rotation type; a finger held 50 pixels right of its
		// start then reports 3.5 on x.
		Scenes.Click(Screen.width - 50, 25);
		Scenes.Click(Screen.width - 75, 130);
		Touches(Finger(2, 600, 300, TouchPhase.Began));
		Touches(Finger(2, 650, 300, TouchPhase.Stationary));
		Assert.Equal(3.5f, FPTouchControllerValue.Rotation.x, 3);

		// The inset spans 0 to 100 pixels, so touches at 50, 50 land on the button.
		GameObject button = Scenes.Make("FireButton");
		button.AddComponent<GUITexture>().pixelInset = new Rect(0, 0, 100, 100);
		button.AddComponent<bTouchButtonGUITexture>().Key = "Fire";
		Touches(Finger(4, 50, 50, TouchPhase.Began));
		Touches(Finger(4, 50, 50, TouchPhase.Stationary));
		Assert.True(bTouch.GetTouch("Fire") && bTouch.GetTouchState("Fire"));
		Touches(Finger(4, 50, 50, TouchPhase.Ended));
		Assert.False(bTouch.GetTouch("Fire"));
		Assert.True(bTouch.GetTouchUpState("Fire"));
		// A finger that begins on the button but lifts far from it gives no touch-up.
		Touches(Finger(5, 50, 50, TouchPhase.Began));
		Touches(Finger(5, 500, 500, TouchPhase.Moved));
		Touches(Finger(5, 500, 500, TouchPhase.Ended));
		Assert.False(bTouch.GetTouchUpState("Fire"));

		// With SimulateTouch the mouse stands in for a finger at the same point.
		button.GetComponent<bTouchButtonGUITexture>().SimulateTouch = true;
		Input.mousePosition = new Vector3(50, 50, 0);
		Mouse(0, true);
		Mouse(0, false);
		Assert.True(bTouch.GetTouchUpState("Fire"));
	}

	[Fact]
	public void ClockShowsTheTimeAndParticlesEmitAtNight()
	{
		StartGame();
		GameObject sky = GameObject.Find("Sky");
		// A 24-second day makes each game hour one second, so 11.5 seconds take the clock from
		// about 07:00 past 18:00.
		sky.GetComponent<TimeOfDayManager>().dayInSeconds = 24;
		Assert.StartsWith("07:0", sky.GetComponent<DisplayTime>().timeText.text);
		Assert.False(sky.GetComponent<ParticleSystem>().emission.enabled);
		Scenes.Run(11.5f);
		Assert.StartsWith("18:", sky.GetComponent<DisplayTime>().timeText.text);
		Assert.True(sky.GetComponent<ParticleSystem>().emission.enabled);
	}

	[Fact]
	public void MixingTransformIsAddedToTheNamedState()
	{
		GameObject body = Scenes.Make("Body");
		Animation animation = body.AddComponent<Animation>();
		animation.AddClip(new AnimationClip(), "Wave");
		// The nested objects form the path root/upper/shoulder below the action's owner.
		Transform shoulder = Scenes.Make("shoulder", Scenes.Make("upper", Scenes.Make("root", body.transform).transform).transform).transform;
		AddMixingTransform action = new AddMixingTransform { Fsm = new Fsm { Owner = body } };
		action.Reset();
		action.animationName = "Wave";
		action.transform = "root/upper/shoulder";
		action.OnEnter();
		Assert.True(action.Finished);
		Assert.Same(shoulder, animation["Wave"].mixingTransforms[0].Key);
		Assert.True(animation["Wave"].mixingTransforms[0].Value);

		// A name with no animation state adds nothing, and Wave keeps its single entry.
		action.animationName = "Run";
		action.OnEnter();
		Assert.Single(animation["Wave"].mixingTransforms);
	}
}
