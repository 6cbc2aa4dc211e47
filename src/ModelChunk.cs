using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A box of coloured voxels whose mesh and collider are rebuilt from its Color32 array; a cell with
/// alpha 0 is empty. Coordinates are local to the chunk origin.
/// </summary>
public class ModelChunk : MonoBehaviour {

	public int chunkSizeX = 16;
	public int chunkSizeY = 16;
	public int chunkSizeZ = 16;

	Color32[,,] blocks;
	Mesh mesh;
	List<Vector3> verts = new List<Vector3>();
	List<int> tris = new List<int>();
	List<Color32> colors = new List<Color32>();

	void Start () {
		// A chunk filled through Initialize before its Start, as the renderer does, keeps its cells.
		if (blocks == null){
			Initialize();
			// A chunk shown without collision has no MeshCollider to give the mesh to.
			if (GetComponent<MeshCollider>() != null){
				UpdateChunk();
			}
		}
		// Registering here makes the chunk visible to ModelWorld.GetChunk only after Start runs,
		// which is why ModelWorld waits a frame after creating one.
		ModelWorld.chunks.Add(this);
	}

	/// <summary>
	/// Makes an empty array of chunkSizeX by chunkSizeY by chunkSizeZ cells and a new mesh.
	/// </summary>
	public void Initialize(){
		blocks = new Color32[chunkSizeX, chunkSizeY, chunkSizeZ];
		mesh = new Mesh();
	}

	public void UpdateChunk(){
		UpdateChunkNotCol();
		// Setting null first makes the collider take the rebuilt mesh.
		GetComponent<MeshCollider>().sharedMesh = null;
		GetComponent<MeshCollider>().sharedMesh = mesh;
	}

	/// <summary>
	/// Rebuilds the mesh only, for models shown without a collider.
	/// </summary>
	public void UpdateChunkNotCol(){
		mesh.Clear();
		verts.Clear();
		tris.Clear();
		colors.Clear();

		for (int x = 0; x < chunkSizeX; x++){
			for (int y = 0; y < chunkSizeY; y++){
				for (int z = 0; z < chunkSizeZ; z++){
					RenderBlock(x, y, z);
				}
			}
		}

		mesh.vertices = verts.ToArray();
		mesh.triangles = tris.ToArray();
		mesh.colors32 = colors.ToArray();
		mesh.RecalculateNormals();
		GetComponent<MeshFilter>().mesh = mesh;
	}

	bool IsEmpty(int x, int y, int z){
		if (x < 0 || y < 0 || z < 0 || x >= chunkSizeX || y >= chunkSizeY || z >= chunkSizeZ){
			return true;
		}
		return blocks[x, y, z].a == 0;
	}

	// A face is drawn where a filled cell meets an empty one or the edge, turned outward as in Chunk.
	void RenderBlock(int x, int y, int z){
		if (IsEmpty(x, y, z)){
			return;
		}
		Color32 color = blocks[x, y, z];
		if (IsEmpty(x + 1, y, z)){
			DrawFace(x + 1, y, z, Vector3.up, Vector3.forward, true, color);
		}
		if (IsEmpty(x - 1, y, z)){
			DrawFace(x, y, z, Vector3.up, Vector3.forward, false, color);
		}
		if (IsEmpty(x, y + 1, z)){
			DrawFace(x, y + 1, z, Vector3.forward, Vector3.right, true, color);
		}
		if (IsEmpty(x, y - 1, z)){
			DrawFace(x, y, z, Vector3.forward, Vector3.right, false, color);
		}
		if (IsEmpty(x, y, z + 1)){
			DrawFace(x, y, z + 1, Vector3.up, Vector3.right, false, color);
		}
		if (IsEmpty(x, y, z - 1)){
			DrawFace(x, y, z, Vector3.up, Vector3.right, true, color);
		}
	}

	void DrawFace(int x, int y, int z, Vector3 up, Vector3 right, bool inversed, Color32 color){
		int vertCount = verts.Count;

		verts.Add(new Vector3(x, y, z));
		verts.Add(new Vector3(x, y, z) + right);
		verts.Add(new Vector3(x, y, z) + right + up);
		verts.Add(new Vector3(x, y, z) + up);

		int[] order = inversed ? new int[] {2, 1, 0, 0, 3, 2} : new int[] {0, 1, 2, 2, 3, 0};
		for (int i = 0; i < order.Length; i++){
			tris.Add(vertCount + order[i]);
		}
		for (int i = 0; i < 4; i++){
			colors.Add(color);
		}
	}

	/// <summary>
	/// Position must be local and inside the chunk on each axis.
	/// </summary>
	public void SetBlock(Vector3 position, Color32 color){
		SetBlockNoUpdate(position, color);
		UpdateChunk();
	}

	public void SetBlockNoUpdate(Vector3 position, Color32 color){
		blocks[Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), Mathf.FloorToInt(position.z)] = color;
	}

	public Color32 GetBlock(Vector3 position){
		return blocks[Mathf.FloorToInt(position.x), Mathf.FloorToInt(position.y), Mathf.FloorToInt(position.z)];
	}

	public void SetBlockArray(Color32[,,] c){
		blocks = c;
	}

	public Mesh GetMesh(){
		return mesh;
	}
}
