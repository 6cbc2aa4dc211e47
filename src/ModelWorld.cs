using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ModelWorld : MonoBehaviour {
	/// <summary>
	/// Chunk positions are multiples of 16 and act as their identity; GetChunk finds a chunk by
	/// comparing its exact transform position.
	/// </summary>
	public static List<ModelChunk> chunks = new List<ModelChunk>();

	private static int chunkSize = 16;

	public static ModelChunk GetChunk(Vector3 pos){
		// Floor division snaps negative positions downwards. For example, x = -1 maps to chunk
		// -16, not 0.
		Vector3 chunkPos = GetChunkPos(pos);
		
		for (int i = 0; i < chunks.Count; i++){
			if (chunks[i].transform.position == chunkPos){
				return chunks[i];
			}
		}
		return null;
	}

	//returns the position of the chunk that would hold the given position
	public static Vector3 GetChunkPos(Vector3 pos){
		float size = chunkSize;
		
		return new Vector3(Mathf.FloorToInt(pos.x / size) * size, Mathf.FloorToInt(pos.y / size) * size, Mathf.FloorToInt(pos.z / size) * size);
	}
	
	//given some position, find the chunk that exists in that position and modify the blocks within it
	public static void SetBlock (Vector3 position, Color32 color){
		// This assumes a chunk already exists at the position.
		ModelChunk chunk = GetChunk(position);
		chunk.SetBlock(position-chunk.transform.position, color);
	}
	
	public static Color32 GetBlock (Vector3 position){
		ModelChunk chunk = GetChunk(position);
		return chunk.GetBlock(position-chunk.transform.position);
	}

	public static void SetBlockNoUpdate(Vector3 position, Color32 color){
		ModelChunk chunk = GetChunk(position);
		chunk.SetBlockNoUpdate(position-chunk.transform.position, color);
	}

	//finds the position given, and if no chunk is actually there, create one
	public static IEnumerator SetBlockWithNewChunk (Vector3 position, Color32 color){
		ModelChunk chunk = GetChunk(position);

		if (chunk != null){
			chunk.SetBlock(position-chunk.transform.position, color);
		}else{
			CreateChunk(position);
			// Waiting one frame gives the new chunk time to register itself in the chunks list
			// before SetBlock looks it up.
			yield return 0;
			SetBlock(position, color);
		}
		yield return 0;
	}

	public static IEnumerator SetBlockWithNewChunkNoUpdate(Vector3 position, Color32 color){
		ModelChunk chunk = GetChunk(position);
		
		if (chunk != null){
			chunk.SetBlockNoUpdate(position-chunk.transform.position, color);
		}else{
			CreateChunk(position);
			yield return 0;
			SetBlockNoUpdate(position, color);
		}
		yield return 0;
	}

	//instantiate a new chunk in the given position
	public static void CreateChunk(Vector3 pos){
		Vector3 chunkPos = GetChunkPos(pos);
		
		Instantiate(ModelEditorPlayer.player.chunkFab, chunkPos, Quaternion.identity);
	}
	
	public static void ClearChunks(){
		for (int i = 0; i < chunks.Count; i++){
			if (chunks[i] != null){
				Destroy(chunks[i].gameObject);
			}
		}
		chunks.Clear();
	}
}
