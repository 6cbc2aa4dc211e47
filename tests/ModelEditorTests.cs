using System.IO;
using UnityEngine;
using Xunit;

public class ModelEditorTests : EngineTest
{
	static Color32 Voxel(float x, float y, float z) { return ModelWorld.GetBlock(new Vector3(x, y, z)); }

	/// <summary>Moves the camera, which looks straight down, over a point of the floor.</summary>
	static void Over(float x, float z) { Camera.main.transform.position = new Vector3(x, 5, z); }

	static void Drag(int button, float x, float z)
	{
		Mouse(button, true);
		Over(x, z);
		Mouse(button, false);
		Scenes.Run(0.1f);
	}

	[Fact]
	public void MouseAddsRemovesFillsAndPicksColouredVoxels()
	{
		Scenes.ModelEditor();
		// Panel clicks reach the editor too, so the camera looks past the floor for them. The R
		// field sits at (45, 35) in the colour panel.
		Over(100, 100);
		Scenes.Click(50, 40, "\b200");
		Over(0.5f, 0.5f);
		Mouse(1, true);
		Assert.Empty(ModelWorld.chunks);
		Mouse(1, false);
		Assert.Equal(new Color32(200, 0, 0, 255), Voxel(0, 0, 0));
		Mouse(1, true);
		Mouse(1, false);
		Assert.Equal(255, Voxel(0, 1, 0).a);
		Mouse(0, true);
		Mouse(0, false);
		Assert.Equal(0, Voxel(0, 1, 0).a);

		Over(100, 100);
		Scenes.Click(50, 40, "\b\b\b50");
		Scenes.Click(100, 125);
		Assert.Equal(1, ModelEditorGUI.buildMode);
		Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Over(3.5f, 0.5f);
		Drag(1, 4.5f, 1.5f);
		foreach (Vector3 cell in new[] { new Vector3(3, 0, 0), new Vector3(4, 0, 0), new Vector3(3, 0, 1), new Vector3(4, 0, 1) })
			Assert.Equal(new Color32(50, 0, 0, 255), ModelWorld.GetBlock(cell));
		Drag(0, 3.5f, 1.5f);
		Assert.Equal(0, Voxel(3, 0, 1).a + Voxel(4, 0, 1).a);
		Assert.Equal(255, Voxel(3, 0, 0).a);
		// A press on nothing starts no box, so its release over the model clears nothing.
		Over(100, 100);
		Drag(0, 4.5f, 0.5f);
		Assert.Equal(255, Voxel(4, 0, 0).a);
		// A GUI button acts on the release: switching to box mode over the model takes only the
		// voxel under the press, with no box cleared from the last corner.
		Over(100, 100);
		Scenes.Click(100, 125);
		Over(3.5f, 0.5f);
		Scenes.Click(100, 125);
		Assert.Equal(1, ModelEditorGUI.buildMode);
		Assert.Equal(0, Voxel(3, 0, 0).a);
		Assert.Equal(255, Voxel(4, 0, 0).a);

		Over(0.5f, 0.5f);
		Mouse(2, true);
		Assert.Equal(200, ModelEditorGUI.r);
	}

	[Fact]
	public void ModelsAreSavedLoadedRenderedAndMeshed()
	{
		Scenes.ModelEditor();
		Host.Frame();
		ModelEditorPlayer.player.StartCoroutine(ModelWorld.SetBlockWithNewChunk(new Vector3(3, 0, 2), new Color32(9, 8, 7, 255)));
		Scenes.Run(0.1f);
		ModelWorld.SetBlock(new Vector3(4, 0, 2), new Color32(9, 8, 7, 255));
		float left = Screen.width / 2 - Screen.width / 10, top = Screen.height / 2 - Screen.height / 12;
		Key(KeyCode.I);
		Host.Frame();
		Assert.False(ModelEditorPlayer.canBuild);
		Scenes.Click(left + 100, top + 40, "Duo");
		Scenes.Click(left + 20, top + 80);
		Host.Frame();
		Assert.True(ModelEditorPlayer.canBuild);
		byte[] file = File.ReadAllBytes(Path.Combine(Application.dataPath, "Models", "Duo.vxm"));
		// The box runs from the origin to the far corner: 5 x 1 x 3 cells of four bytes each.
		Assert.Equal(new byte[] { 5, 1, 3 }, file[..3]);
		Assert.Equal(3 + 5 * 3 * 4, file.Length);
		Assert.Equal(10 * 2 * 3, ModelSerializer.ModelToMesh().triangles.Length);

		ModelWorld.SetBlock(new Vector3(3, 0, 2), new Color32(0, 0, 0, 0));
		Key(KeyCode.O);
		Scenes.Click(left + 20, top + 80);
		Scenes.Run(0.1f);
		Assert.Equal(new Color32(9, 8, 7, 255), Voxel(3, 0, 2));

		GameObject shown = Scenes.Make("Shown");
		shown.AddComponent<ModelChunk>();
		shown.AddComponent<MeshFilter>();
		ModelRenderer renderer = shown.AddComponent<ModelRenderer>();
		renderer.modelName = "Duo";
		Host.Frame();
		// The chunk starts first, with no collider, and still registers.
		Assert.Contains(shown.GetComponent<ModelChunk>(), ModelWorld.chunks);
		Mesh mesh = shown.GetComponent<MeshFilter>().mesh;
		Assert.Equal(10 * 4, mesh.vertices.Length);
		Assert.Equal(new Color32(9, 8, 7, 255), mesh.colors32[0]);
		shown.AddComponent<MeshCollider>();
		renderer.Init("Duo", true);
		Assert.Same(shown.GetComponent<MeshFilter>().mesh, shown.GetComponent<MeshCollider>().sharedMesh);
	}
}
