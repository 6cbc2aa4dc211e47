/*
 * Draws the save and load map dialogs from a shared static state, and on every GUI call sets
 * building, the crosshair and mouse look to match that state. A button hands the typed name to the
 * world serializer and returns to the plain view.
 */
using UnityEngine;

public class PlayerGUI : MonoBehaviour {

	public GUITexture crosshair;
	public GUISkin skin;

	public static GuiState currentGuiState;
	
	private string mapName = "";

	// Use this for initialization
	void Start () {
	

	}
	
	void OnGUI () {

		GUI.skin = skin;
		//BASE default
		if (currentGuiState == GuiState.None){
			PlayerScript.player.canBuild = true;
			crosshair.enabled = true;
			CustomMouseLook.canLook = true;
		}

		//SAVE THE GAME?
		if (currentGuiState == GuiState.Save){
			PlayerScript.player.canBuild = false;
			crosshair.enabled = false;
			CustomMouseLook.canLook = false;
			// The box and the group share one centred rect a fifth of the screen wide and a sixth
			// high; on 1920×1080 that is 384×180 at (768, 450), and the controls inside use
			// group-relative positions.
			GUI.Box(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6), "Save Map");
			GUI.BeginGroup(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6));

			GUI.Label(new Rect(10, 30, 100, 20), "Map Name:");
			mapName = GUI.TextField(new Rect(80, 30, 130, 20), mapName);

			if (GUI.Button(new Rect(10, 70, 200, 25), "Save Map")){
				WorldSerializer.SaveMap(mapName);
				currentGuiState = GuiState.None;
			}

			GUI.EndGroup();
		}

		if (currentGuiState == GuiState.Load){
			PlayerScript.player.canBuild = false;
			crosshair.enabled = false;
			CustomMouseLook.canLook = false;
			GUI.Box(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6), "Load Map");
			GUI.BeginGroup(new Rect(Screen.width/2 - Screen.width/10, Screen.height/2 - Screen.height/12, Screen.width/5, Screen.height/6));
			
			GUI.Label(new Rect(10, 30, 100, 20), "Map Name:");
			mapName = GUI.TextField(new Rect(80, 30, 130, 20), mapName);
			
			if (GUI.Button(new Rect(10, 70, 200, 25), "Load Map")){
				StartCoroutine(WorldSerializer.LoadMap(mapName));
				currentGuiState = GuiState.None;
			}
			
			GUI.EndGroup();
		}
	}

	public enum GuiState{
		None,
		Save,
		Load,
		Blocks,
	}
}
