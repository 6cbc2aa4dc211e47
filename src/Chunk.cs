/*
 * Holds one 16-cube of blocks for a placed chunk object and turns it into a single mesh used for
 * both drawing and collision. Start fills the cube with air, builds the mesh and registers the
 * chunk with World, which finds it by its position. SetBlock changes one cell and rebuilds at
 * once, while SetBlockNoUpdate leaves the rebuild to a later UpdateChunk call so World can batch
 * edits. Coordinates given here are local to the chunk's origin.
 */
using System.Collections.Generic;
using UnityEngine;

public class Chunk : MonoBehaviour
{
	/// <summary>
	/// Must match World.chunkSize, which World uses to find and place chunks.
	/// </summary>
	public static int chunkSize = 16;

	Block[,,] chunk;
	Mesh voxelMesh;
	List<Vector3> verts = new List<Vector3>();
	List<int> tris = new List<int>();
	List<Vector2> uvs = new List<Vector2>();
	float textureSize = 0.125f;
	int texturesX = 8;

	void Start()
	{
		chunk = new Block[chunkSize, chunkSize, chunkSize];

		for (int x = 0; x < chunkSize; x++)
		{
			for (int y = 0; y < chunkSize; y++)
			{
				for (int z = 0; z < chunkSize; z++)
				{
					chunk[x, y, z] = Block.air;
				}
			}
		}

		voxelMesh = new Mesh();

		UpdateChunk();

		// The chunk is registered only once Start runs, which is why World waits a frame after
		// instantiating a chunk before looking it up.
		World.chunks.Add(this);
	}

	public void UpdateChunk()
	{
		// Clearing the mesh first drops the old triangles, so assigning a shorter vertex array
		// below cannot leave triangles pointing past its end.
		voxelMesh.Clear();

		verts.Clear();
		tris.Clear();
		uvs.Clear();

		for (int x = 0; x < chunkSize; x++)
		{
			for (int y = 0; y < chunkSize; y++)
			{
				for (int z = 0; z < chunkSize; z++)
				{
					RenderBlock(x, y, z);
				}
			}
		}

		voxelMesh.vertices = verts.ToArray();
		voxelMesh.triangles = tris.ToArray();
		voxelMesh.uv = uvs.ToArray();
		voxelMesh.RecalculateNormals();
		GetComponent<MeshFilter>().mesh = voxelMesh;
		// Assigning null before the rebuilt mesh makes the collider take the new geometry instead
		// of keeping the shape it had.
		GetComponent<MeshCollider>().sharedMesh = null;
		GetComponent<MeshCollider>().sharedMesh = voxelMesh;
	}

	void RenderBlock(int x, int y, int z)
	{
		if (chunk[x, y, z].index == 0)
		{
			return;
		}

		// A face is drawn when it lies on the chunk's edge, faces air, or faces a transparent
		// block while this block is opaque or of another type. Stone next to glass draws its face,
		// glass next to stone does not, and glass next to glass draws neither. Neighbouring chunks
		// are not consulted, so edge faces are always drawn.
		if (x + 1 >= chunkSize || chunk[x + 1, y, z].index == 0 || (chunk[x + 1, y, z].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x + 1, y, z].index))) //right
		{
			DrawFace(x + 1, y, z, Vector3.up, Vector3.forward, true, chunk[x, y, z].index);
		}
		if (x - 1 < 0 || chunk[x - 1, y, z].index == 0 || (chunk[x - 1, y, z].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x - 1, y, z].index))) //left
		{
			DrawFace(x, y, z, Vector3.up, Vector3.forward, false, chunk[x, y, z].index);
		}
		if (y + 1 >= chunkSize || chunk[x, y + 1, z].index == 0 || (chunk[x, y + 1, z].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x, y + 1, z].index))) //top
		{
			DrawFace(x, y + 1, z, Vector3.forward, Vector3.right, true, chunk[x, y, z].index);
		}
		if (y - 1 < 0 || chunk[x, y - 1, z].index == 0 || (chunk[x, y - 1, z].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x, y - 1, z].index))) //bottom
		{
			DrawFace(x, y, z, Vector3.forward, Vector3.right, false, chunk[x, y, z].index);
		}
		if (z + 1 >= chunkSize || chunk[x, y, z + 1].index == 0 || (chunk[x, y, z + 1].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x, y, z + 1].index))) //front
		{
			DrawFace(x, y, z + 1, Vector3.up, Vector3.right, false, chunk[x, y, z].index);
		}
		if (z - 1 < 0 || chunk[x, y, z - 1].index == 0 || (chunk[x, y, z - 1].isTransparent && (!chunk[x, y, z].isTransparent || chunk[x, y, z].index != chunk[x, y, z - 1].index))) //back
		{
			DrawFace(x, y, z, Vector3.up, Vector3.right, true, chunk[x, y, z].index);
		}
	}

	/// <summary>
	/// Adds a unit quad whose corner is (x, y, z) and whose sides run along right and up. The
	/// inversed flag reverses the triangle winding, so the same corners face the opposite way.
	/// </summary>
	void DrawFace(int x, int y, int z, Vector3 up, Vector3 right, bool inversed, byte index)
	{
		int vertCount = verts.Count;

		verts.Add(new Vector3(x, y, z));
		verts.Add(new Vector3(x, y, z) + right);
		verts.Add(new Vector3(x, y, z) + right + up);
		verts.Add(new Vector3(x, y, z) + up);

		if (!inversed)
		{
			tris.Add(vertCount);
			tris.Add(vertCount + 1);
			tris.Add(vertCount + 2);
			tris.Add(vertCount + 2);
			tris.Add(vertCount + 3);
			tris.Add(vertCount);
		}
		else
		{
			tris.Add(vertCount + 2);
			tris.Add(vertCount + 1);
			tris.Add(vertCount);
			tris.Add(vertCount);
			tris.Add(vertCount + 3);
			tris.Add(vertCount + 2);
		}

		float newIndex = index;
		// Index 1 maps to the top-left tile and each index counts tiles left to right, top row
		// first. Example: index 10 gives row floor(9/8)=1, column 10-1*8-1=1; index 17 gives row 2,
		// column 0.
		Vector2 texturePos = new Vector2(index - Mathf.FloorToInt((newIndex - 1) / texturesX) * texturesX - 1, Mathf.FloorToInt((newIndex - 1) / texturesX));
		// UVs run bottom-left, bottom-right, top-right, top-left to match the four vertices, with
		// v measured from the top of the atlas. Index 10, at column 1 and row 1, maps to u 0.125
		// to 0.25 and v 0.75 to 0.875.
		uvs.Add(new Vector2(texturePos.x * textureSize, 1 - (texturePos.y * textureSize + textureSize)));
		uvs.Add(new Vector2((texturePos.x * textureSize) + textureSize, 1 - (texturePos.y * textureSize + textureSize)));
		uvs.Add(new Vector2((texturePos.x * textureSize) + textureSize, 1 - (texturePos.y * textureSize)));
		uvs.Add(new Vector2(texturePos.x * textureSize, 1 - (texturePos.y * textureSize)));
	}

	public void SetBlock(Vector3 position, Block block)
	{
		int x = Mathf.FloorToInt(position.x);
		int y = Mathf.FloorToInt(position.y);
		int z = Mathf.FloorToInt(position.z);
		// A local coordinate outside 0 to chunkSize-1 on any axis throws IndexOutOfRangeException.
		chunk[x, y, z] = block;
		UpdateChunk();
	}

	public void SetBlockNoUpdate(Vector3 position, Block block)
	{
		int x = Mathf.FloorToInt(position.x);
		int y = Mathf.FloorToInt(position.y);
		int z = Mathf.FloorToInt(position.z);
		chunk[x, y, z] = block;
	}

	public Block GetBlock(Vector3 position)
	{
		int x = Mathf.FloorToInt(position.x);
		int y = Mathf.FloorToInt(position.y);
		int z = Mathf.FloorToInt(position.z);
		return chunk[x, y, z];
	}

	public Block[,,] GetBlockArray()
	{
		// Returns the live array, so writes through it change this chunk without rebuilding its
		// mesh.
		return chunk;
	}

	public void SetBlockArray(Block[,,] c)
	{
		chunk = c;
	}

	public void Initialize()
	{
		this.Start();
	}
}
