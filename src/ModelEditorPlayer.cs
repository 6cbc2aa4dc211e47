using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModelEditorPlayer : MonoBehaviour {

	public GameObject chunkFab;
	public static ModelEditorPlayer player;

	public static bool canBuild = true;

	private Color32 currentColor = new Color32(0,0,0, 255);

	private Vector3? corner1;
	private Vector3 corner2;
	RaycastHit hit;

	// Use this for initialization
	void Start () {
		player = this;
	}
	
	// Update is called once per frame
	void Update () {
		// Each press starts a new box, so a release fills only from a corner that its own press
		// set on a voxel.
		if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1)){
			corner1 = null;
		}
		//build and break thing
		if (canBuild){
			// The ray starts 1.5 units ahead of the camera, so surfaces closer than that are
			// skipped by the hit test.
			Ray ray = new Ray(Camera.main.transform.position + Camera.main.transform.forward * 1.5f, Camera.main.transform.forward);	
			if (Physics.Raycast(ray, out hit)){
				if (Input.GetMouseButtonDown(0))
				{
					
					// Stepping half a unit against the hit normal lands inside the block that was
					// hit, so left click removes or picks that block; stepping along the normal
					// lands in the empty cell in front of the face, where a new block goes.
					if (ModelEditorGUI.buildMode == 0){
						// Fully transparent black is the empty-cell value; save bounds and other
						// checks treat alpha 0 as no block.
						ModelWorld.SetBlock(hit.point + hit.normal * -.5f, new Color32(0,0,0,0));
					}else if (ModelEditorGUI.buildMode == 1){
						// In box mode the button press records the first corner, and the release
						// below records the second and fills the box.
						corner1 = hit.point + hit.normal * -.5f;
					}

				}
				//add a block
				if (Input.GetMouseButtonDown(1))
				{
					
					if (ModelEditorGUI.buildMode == 0){
						StartCoroutine(ModelWorld.SetBlockWithNewChunk(hit.point + hit.normal * .5f, ModelEditorGUI.currentColor));
					}else if (ModelEditorGUI.buildMode == 1){
						corner1 = hit.point + hit.normal * .5f;
					}
					
				}
				
				// The release is read from the ray at that moment, so the box spans from where the
				// button was pressed to where the cursor rests on release.
				if (Input.GetMouseButtonUp(1) && ModelEditorGUI.buildMode == 1 && corner1 != null){
					corner2 = hit.point + hit.normal * .5f;
					StartCoroutine(dragBuild(corner1.Value, corner2, ModelEditorGUI.currentColor));
				}
				if (Input.GetMouseButtonUp(0) && ModelEditorGUI.buildMode == 1 && corner1 != null){
					corner2 = hit.point + hit.normal * -.5f;
					StartCoroutine(dragBuild(corner1.Value, corner2, new Color32(0,0,0,0)));
				}
				if (Input.GetMouseButtonDown(2))
				{
					// All three colour channels are copied to the GUI fields; alpha is not copied.
					Color32 hitColor = ModelWorld.GetBlock(hit.point + hit.normal * -.5f);
					ModelEditorGUI.r = hitColor.r;
					ModelEditorGUI.g = hitColor.g;
					ModelEditorGUI.b = hitColor.b;
				}
			}
		}



		if (Input.GetKeyDown(KeyCode.I)){
			if (ModelEditorGUI.currentGuiState == ModelEditorGUI.GuiState.Save){
				ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Edit;
			}else{
				ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Save;
			}
		}
		if (Input.GetKeyDown(KeyCode.O)){
			if (ModelEditorGUI.currentGuiState == ModelEditorGUI.GuiState.Load){
				ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Edit;
			}else{
				ModelEditorGUI.currentGuiState = ModelEditorGUI.GuiState.Load;
			}
		}
	}
	
	/// <summary>
	/// Fills every cell of the box between the two corners, inclusive on both ends, in either
	/// direction. Chunk meshes are rebuilt only once, after all cells are set.
	/// </summary>
	private IEnumerator dragBuild(Vector3 corner1, Vector3 corner2, Color32 color){
		
		int x = Mathf.FloorToInt(corner1.x);
		int y = Mathf.FloorToInt(corner1.y);
		int z = Mathf.FloorToInt(corner1.z);
		
		int xx = Mathf.FloorToInt(corner2.x);
		int yy = Mathf.FloorToInt(corner2.y);
		int zz = Mathf.FloorToInt(corner2.z);
		
		List<Vector3> chunksToUpdate = new List<Vector3>();
		
		// The loop steps by the sign of the span and stops one step past the far corner, so 3 to 5
		// visits 3, 4, 5 and 5 to 3 visits 5, 4, 3. When both corners share a coordinate the span
		// is 0 and Mathf.Sign(0) is 1, so that axis visits its one cell.
		for (float i = 0; i != xx-x + Mathf.Sign(xx-x); i += Mathf.Sign(xx-x)){
			for (float j = 0; j != yy-y + Mathf.Sign(yy-y); j += Mathf.Sign(yy-y)){
				for (float k = 0; k != zz-z + Mathf.Sign(zz-z); k += Mathf.Sign(zz-z)){
					Vector3 blockPos = new Vector3(i,j,k) + new Vector3(x, y, z);
					
					Vector3 chunkPos = ModelWorld.GetChunkPos(blockPos);
					
					StartCoroutine(ModelWorld.SetBlockWithNewChunkNoUpdate(blockPos, color));
					
					if (chunksToUpdate.Contains(chunkPos) == false){
						chunksToUpdate.Add(chunkPos);
						// A missing chunk is instantiated by the coroutine above and only becomes
						// findable a frame later, so the loop waits one frame before going on.
						if (ModelWorld.GetChunk(chunkPos) == null){
							yield return 0;
						}
					}
				}
			}
		}
		
		for (int i = 0; i < chunksToUpdate.Count; i++){
			if (ModelWorld.GetChunk(chunksToUpdate[i]) != null){
				ModelWorld.GetChunk(chunksToUpdate[i]).UpdateChunk();
			}
			// Each mesh rebuild gets its own frame, which spreads the work out on large fills.
			yield return 0;
		}
		yield return 0;
	}
}
