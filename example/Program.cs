/*
 * Plays one scene from load to quit with no player at the keys: the first argument names the
 * scene, and clicks, key holds and timed frames drive it before the files under both data folders
 * are listed.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: loads a scene ("Main", "Builder" or "ModelEditor"), runs the frame loop as the engine
/// would, and quits.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "Main";
		Scenes.Load(scene);
		Console.WriteLine("Scene " + scene + " loaded, " + World.chunks.Count + " world chunks");
		if (scene == "Main")
			Scenes.Run(35);
		if (scene == "Builder")
		{
			Input.SetKey(KeyCode.I, true);
			Scenes.Click(0, 0);
			Input.SetKey(KeyCode.I, false);
			Scenes.Click(Screen.width / 2 - Screen.width / 10 + 90, Screen.height / 2 - Screen.height / 12 + 40, "Island");
			Scenes.Click(Screen.width / 2 - Screen.width / 10 + 20, Screen.height / 2 - Screen.height / 12 + 80);
		}
		if (scene == "ModelEditor")
		{
			// A right click at the screen centre, where the editor camera looks straight down at
			// the floor.
			Scenes.Click(Screen.width / 2, Screen.height / 2, "", 1);
			Scenes.Run(0.1f);
			Console.WriteLine("Model: " + ModelWorld.chunks.Count + " chunk, mesh of " + ModelWorld.chunks[0].GetMesh().triangles.Length / 3 + " triangles");
			Input.SetKey(KeyCode.I, true);
			Scenes.Click(0, 0);
			Input.SetKey(KeyCode.I, false);
			// Inside the centred panel, +100, +40 falls in the name field (90 to 210 across, 30 to
			// 50 down) and +20, +80 on its button (10 to 210, 70 to 95).
			Scenes.Click(Screen.width / 2 - Screen.width / 10 + 100, Screen.height / 2 - Screen.height / 12 + 40, "Cube");
			Scenes.Click(Screen.width / 2 - Screen.width / 10 + 20, Screen.height / 2 - Screen.height / 12 + 80);
		}
		Host.Quit();
		foreach (string root in new[] { Application.persistentDataPath, Application.dataPath })
			foreach (string file in Directory.GetFiles(root, "*", SearchOption.AllDirectories))
				Console.WriteLine("Saved " + file);
	}
}
