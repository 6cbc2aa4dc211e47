using System;
using System.IO;
using UnityEngine;
using S_Inventory;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test runs in data folders of its own and quits the engine after.</summary>
public abstract class EngineTest : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "voxel-tests", Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(folder, "persistent"));
		Environment.SetEnvironmentVariable("UNITY_DATA_PATH", Path.Combine(folder, "data"));
		Time.deltaTime = 0.02f;
		UnityEngine.Analytics.Analytics.events.Clear();
		FPTouchController.SetJoystickType(FPTouchController.JoystickEnum.Dynamic);
		FPTouchController.SetRotationType(FPTouchController.RotationEnum.Classic);
		FPTouchControllerValue.Joystick = Vector2.zero;
		UnityEngine.Random.InitState(7);
	}

	public void Dispose()
	{
		Host.Quit();
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	/// <summary>Loads scene "Main" and runs its first frames.</summary>
	protected static Player StartGame()
	{
		Scenes.Load("Main");
		Scenes.Run(0.1f);
		return Find<Player>("FPTouchPlayer");
	}

	protected static T Find<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	protected static void Mouse(int button, bool pressed)
	{
		Input.SetMouseButton(button, pressed);
		Host.Frame();
	}

	protected static void Key(KeyCode key)
	{
		Input.SetKey(key, true);
		Host.Frame();
		Input.SetKey(key, false);
	}

	/// <summary>
	/// Turns the main camera toward a point, its own look held still as while a GUI is open, and
	/// puts the mouse at the screen's centre.
	/// </summary>
	protected static void Aim(Vector3 target)
	{
		Transform cam = Camera.main.transform;
		cam.GetComponent<FPTMouseLook>().guiOpen = true;
		cam.rotation = Quaternion.FromToRotation(Vector3.forward, target - cam.position);
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
	}

	/// <summary>How many of an item the skill bar and the bag hold together.</summary>
	protected static int Items(string name)
	{
		return Find<SkillBar>("SkillBarC#").Count(name) + Find<InventoryManager>("InventoryManagerC#").Count(name);
	}

	/// <summary>Fingers on the screen for one frame.</summary>
	protected static void Touches(params Touch[] touches)
	{
		Input.touches = touches;
		Host.Frame();
	}

	protected static Touch Finger(int id, float x, float y, TouchPhase phase, float dx = 0, float dy = 0)
	{
		return new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(dx, dy), phase = phase };
	}
}
