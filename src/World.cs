/*
 * Keeps a static list of chunks and routes world-space block reads and writes to the chunk whose
 * origin contains them, creating chunks on demand. A new chunk registers itself a frame after it
 * is made, so writes that may create chunks are coroutines that yield after instantiating. The
 * batch methods set every block without rebuilding, then rebuild each touched chunk once, one per
 * frame. The path node methods test cells for standing room.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class World : MonoBehaviour
{
	static int chunkSize = 16;
	public static GameObject chunkFab;
	public GameObject theChunkFab;

	public static List<Chunk> chunks = new List<Chunk>();

	void Awake()
	{
		// The first World with a prefab set fills the static field, which the static methods use
		// when creating chunks.
		if (chunkFab == null && theChunkFab != null)
			chunkFab = theChunkFab;
	}

	public static Chunk GetChunk(Vector3 pos)
	{
		Vector3 chunkPos = GetChunkPos(pos);

		for (int i = 0; i < chunks.Count; i++)
		{
			if (chunks[i].transform.position == chunkPos)
			{
				return chunks[i];
			}
		}
		return null;
	}
	
	public static Vector3 GetChunkPos(Vector3 pos)
	{
		float size = chunkSize;
		
		// Flooring rounds toward negative infinity, so (-1, 17, 5.5) gives (-16, 16, 0).
		return new Vector3(Mathf.FloorToInt(pos.x / size) * size, Mathf.FloorToInt(pos.y / size) * size, Mathf.FloorToInt(pos.z / size) * size);
	}

	public static Vector3 GetBlockPos(Vector3 position)
	{
		int x = Mathf.FloorToInt(position.x);
		int y = Mathf.FloorToInt(position.y);
		int z = Mathf.FloorToInt(position.z);
		return new Vector3(x, y, z);
	}

	public static void SetBlock(Vector3 position, Block block)
	{
		Chunk chunk = GetChunk(position);
		// Subtracting the origin gives chunk-local coordinates. With no chunk at the position,
		// chunk is null and the call throws.
		chunk.SetBlock(position - chunk.transform.position, block);
	}

	public static Block GetBlock(Vector3 position)
	{
		Chunk chunk = GetChunk(position);

		if (chunk == null)
			return null;

		return chunk.GetBlock(position - chunk.transform.position);
	}

	public static void SetBlockNoUpdate(Vector3 position, Block block)
	{
		Chunk chunk = GetChunk(position);
		chunk.SetBlockNoUpdate(position - chunk.transform.position, block);
	}

	public static IEnumerator SetBlockWithNewChunk(Vector3 position, Block block)
	{
		Chunk chunk = GetChunk(position);
		if (chunk != null)
		{
			chunk.SetBlock(position - chunk.transform.position, block);
		}
		else
		{
			CreateChunk(position);
			// Waits one frame so the new chunk's Start registers it before SetBlock looks it up
			// again.
			yield return 0;
			SetBlock(position, block);
		}
		yield return 0;
	}

	public static IEnumerator SetBlockWithNewChunkNoUpdate(Vector3 position, Block block)
	{
		Chunk chunk = GetChunk(position);
		if (chunk != null)
		{
			chunk.SetBlockNoUpdate(position - chunk.transform.position, block);
		}
		else
		{
			CreateChunk(position);
			yield return 0;
			SetBlockNoUpdate(position, block);
		}
		yield return 0;
	}

	public static IEnumerator SetBlocks(Vector3[] positions, Block[] blocks, MonoBehaviour script)
	{
		if (positions.Length != blocks.Length)
			yield break;
		
		List<Vector3> chunksToUpdate = new List<Vector3>();

		for (int i = 0; i < positions.Length; i++)
		{
			Vector3 chunkPos = GetChunkPos(positions[i]);
			script.StartCoroutine(SetBlockWithNewChunkNoUpdate(positions[i], blocks[i]));
			
			if (!chunksToUpdate.Contains(chunkPos))
			{
				chunksToUpdate.Add(chunkPos);
				// The coroutine just started has already instantiated the missing chunk. Waiting a
				// frame lets it register, so later positions in the same chunk find it instead of
				// creating another.
				if (GetChunk(chunkPos) == null)
					yield return 0;
			}
		}

		for (int i = 0; i < chunksToUpdate.Count; i++)
		{
			if (GetChunk(chunksToUpdate[i]) != null)
				GetChunk(chunksToUpdate[i]).UpdateChunk();
			yield return 0;
		}
	}

	public static IEnumerator Fill(Vector3 corner1, Vector3 corner2, Block block, MonoBehaviour script)
	{
		int x = Mathf.FloorToInt(corner1.x);
		int y = Mathf.FloorToInt(corner1.y);
		int z = Mathf.FloorToInt(corner1.z);
		int xx = Mathf.FloorToInt(corner2.x);
		int yy = Mathf.FloorToInt(corner2.y);
		int zz = Mathf.FloorToInt(corner2.z);

		List<Vector3> chunksToUpdate = new List<Vector3>();

		// Each axis steps by the sign of its span and stops one step past the far corner, so both
		// corners are included. Mathf.Sign returns 1 for 0, which gives one pass when a span is
		// zero. From x 3 to 1 the offsets are 0, -1 and -2.
		for (float i = 0; i != xx - x + Mathf.Sign(xx - x); i += Mathf.Sign(xx - x))
		{
			for (float j = 0; j != yy - y + Mathf.Sign(yy - y); j += Mathf.Sign(yy - y))
			{
				for (float l = 0; l != zz - z + Mathf.Sign(zz - z); l += Mathf.Sign(zz - z))
				{
					Vector3 blockPos = new Vector3(i, j, l) + new Vector3(x, y, z);
					Vector3 chunkPos = GetChunkPos(blockPos);
					script.StartCoroutine(SetBlockWithNewChunkNoUpdate(blockPos, block));
					
					if (!chunksToUpdate.Contains(chunkPos))
					{
						chunksToUpdate.Add(chunkPos);
						if (GetChunk(chunkPos) == null)
							yield return 0;
					}
				}
			}
		}
		for (int i = 0; i < chunksToUpdate.Count; i++)
		{
			if (GetChunk(chunksToUpdate[i]) != null)
				GetChunk(chunksToUpdate[i]).UpdateChunk();
			yield return 0;
		}
		yield return 0;
	}

	public static void CreateChunk(Vector3 pos)
	{
		Vector3 chunkPos = GetChunkPos(pos);
		Instantiate(chunkFab, chunkPos, Quaternion.identity);
	}

	public static PathNode GetPathNode(Vector3 pos, Vector3 endPos)
	{
		// An occupied cell is tried one higher and an open drop one lower, both at cost 11; a
		// level step costs 10.
		if (GetBlock(pos) != Block.air)
			return GetSimplePathNode(pos + Vector3.up, endPos, 11);
		if (GetBlock(pos - Vector3.up) == Block.air)
			return GetSimplePathNode(pos - Vector3.up, endPos, 11);
		else
			return GetSimplePathNode(pos, endPos, 10);
	}

	public static PathNode GetSimplePathNode(Vector3 pos, Vector3 endPos, int cost)
	{
		if (GetBlock(pos) != Block.air)
			return null;
		if (GetBlock(pos + Vector3.up) != Block.air)
			return null;
		// A null block means there is no chunk there, so an unloaded floor does not count as
		// standing room.
		if (GetBlock(pos - Vector3.up) == Block.air || GetBlock(pos - Vector3.up) == null)
			return null;

		PathNode newNode = new PathNode();
		newNode.position = pos;
		newNode.cost = cost;
		// The distance is truncated before scaling, so 3.7 gives 30.
		newNode.distance = ((int)Vector3.Distance(pos, endPos) * 10);
		return newNode;
	}
}
