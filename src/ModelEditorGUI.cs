using UnityEngine;

/// <summary>
/// The model editor's panels: colour and build mode while editing, and the save and load panels
/// opened with I and O by ModelEditorPlayer.
/// </summary>
public class ModelEditorGUI : MonoBehaviour {

	/// <summary>
	/// 0 places or removes single voxels, 1 fills the box between press and release.
	/// </summary>
	public static int buildMode;
	public static byte r;
	public static byte g;
	public static byte b;

	public static GuiState currentGuiState;

	private string modelName = "";

	/// <summary>
	/// The colour new voxels get, always opaque.
	/// </summary>
	public static Color32 currentColor{
		get {return new Color32(r, g, b, 255);}
	}

	void OnGUI () {
		// As in PlayerGUI, the state is re-applied on every GUI pass, so building stays off while a
		// panel is open.
		if (currentGuiState == GuiState.Edit){
			ModelEditorPlayer.canBuild = true;
			GUI.Box(new Rect(10, 10, 220, 145), "Colour");
			r = ColourField(35, "R", r);
			g = ColourField(60, "G", g);
			b = ColourField(85, "B", b);
			if (GUI.Button(new Rect(20, 115, 200, 25), buildMode == 0 ? "Single" : "Box")){
				buildMode = buildMode == 0 ? 1 : 0;
			}
		}

		if (currentGuiState == GuiState.Save && Panel("Save Model")){
			ModelSerializer.SaveModel(modelName);
			currentGuiState = GuiState.Edit;
		}

		if (currentGuiState == GuiState.Load && Panel("Load Model")){
			// ModelSerializer is not a MonoBehaviour, so the load runs on the editor player.
			ModelEditorPlayer.player.StartCoroutine(ModelSerializer.LoadModel(modelName));
			currentGuiState = GuiState.Edit;
		}
	}

	/// <summary>
	/// A field for one colour channel; text that is not a number from 0 to 255 leaves it unchanged.
	/// </summary>
	byte ColourField(float y, string label, byte value){
		GUI.Label(new Rect(20, y, 20, 20), label);
		byte newValue;
		return byte.TryParse(GUI.TextField(new Rect(45, y, 60, 20), value.ToString()), out newValue) ? newValue : value;
	}

	/// <summary>
	/// Draws a centred panel with the model name field and returns whether its button was pressed.
	/// </summary>
	bool Panel(string title){
		ModelEditorPlayer.canBuild = false;
		Rect area = new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6);
		GUI.Box(area, title);
		GUI.BeginGroup(area);
		GUI.Label(new Rect(10, 30, 100, 20), "Model Name:");
		modelName = GUI.TextField(new Rect(90, 30, 120, 20), modelName);
		bool pressed = GUI.Button(new Rect(10, 70, 200, 25), title);
		GUI.EndGroup();
		return pressed;
	}

	public enum GuiState{
		Edit,
		Save,
		Load,
	}
}
