/*
 * Converts voxel models between colour arrays, byte arrays and .vxm files, and moves them into and
 * out of the editor's chunked world. Saving scans every chunk for the box around visible voxels,
 * copies that box into one array and writes it. Loading reads the file, rebuilds the array, and
 * either places it from the origin into fresh world chunks or hands it to a single renderer chunk.
 * The static sizes are shared state: the bounds scans and ByteToModel set them, and the code that
 * runs after each of them reads them, so that order must hold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ModelSerializer {

	//for modeling
	private static int chunkSize = 16;
	/// <summary>
	/// These are set by each bounds scan and each decode, so they do not stay at 16.
	/// </summary>
	private static int chunkSizeX = 16;
	private static int chunkSizeY = 16;
	private static int chunkSizeZ = 16;

	//converts models into bytes
	public static byte[] ModelToByte(Color32[,,] chunk){
		List<byte> data = new List<byte>();

		// File layout is three size bytes, then four bytes (r, g, b, a) per voxel with z varying
		// fastest, so a 2×1×1 model takes 3 + 8 = 11 bytes; each size must fit in one byte.
		data.Add((byte)chunkSizeX);
		data.Add((byte)chunkSizeY);
		data.Add((byte)chunkSizeZ);

		// The loops use the static sizes rather than the array's own bounds, so the array must be
		// at least that large.
		for (int x = 0; x < chunkSizeX; x++){
			for (int y = 0; y < chunkSizeY; y++){
				for (int z = 0; z < chunkSizeZ; z++){
					data.Add(chunk[x,y,z].r);
					data.Add(chunk[x,y,z].g);
					data.Add(chunk[x,y,z].b);
					data.Add(chunk[x,y,z].a);
				}
			}
		}
		return data.ToArray();
	}

	//converts bytes into models
	public static Color32[,,] ByteToModel(byte[] b){
		//if this file doesn't exist
		if (b == null){
			return null;
		}
		// Reading the header overwrites the shared sizes, which LoadModel and LoadModelInRenderer
		// then use.
		chunkSizeX = b[0];
		chunkSizeY = b[1];
		chunkSizeZ = b[2];
		Color32[,,] blocks = new Color32[chunkSizeX, chunkSizeY, chunkSizeZ];


		// Voxel (x, y, z) starts at byte 3 + 4·((x·Y + y)·Z + z); in a 2×2×2 model, (1, 0, 1)
		// starts at 3 + 4·5 = 23.
		int k = 3;
		for (int x = 0; x < chunkSizeX; x++){
			for (int y = 0; y < chunkSizeY; y++){
				for (int z = 0; z < chunkSizeZ; z++){
					blocks[x,y,z] = new Color32(b[k], b[k+1], b[k+2], b[k+3]);
					k += 4;
				}
			}
		}
		return blocks;
	}

	//saves bytes
	public static void ByteToFile(byte[] b, string path, string name){
		if (!Directory.Exists(path)){
			Directory.CreateDirectory(path);
		}
		// FileMode.Create replaces any existing file of the same name.
		FileStream fs = new FileStream(path + "/" + name + ".vxm", FileMode.Create);
		fs.Write(b, 0, b.Length);
		fs.Close();
	}

	//loads bytes
	public static byte[] FileToByte(string path, string name){
		// A missing file yields null, which ByteToModel passes on as null.
		if (!File.Exists(path + "/" + name + ".vxm")){
			return null;
		}
		FileStream fs = new FileStream(path + "/" + name + ".vxm", FileMode.Open);
		byte[] bytes = new byte[(int)fs.Length];
		for (int i = 0; i < fs.Length; i++){
			bytes[i] = (byte)fs.ReadByte();
		}
		fs.Close();
		return bytes;
	}

	//saves the model
	public static void SaveModel(string modelName){
		//get the bounds of the model
		int minX = 0;
		int minY = 0;
		int minZ = 0;
		// The box starts as the single cell at the origin, so it always contains it: one voxel at
		// (5, 0, 0) gives minX 0 and maxX 6, a width of 6.
		int maxX = 1;
		int maxY = 1;
		int maxZ = 1;

		for (int c = 0; c < ModelWorld.chunks.Count; c++){
			for (int x = 0; x < chunkSize; x++){
				for (int y = 0; y < chunkSize; y++){
					for (int z = 0; z < chunkSize; z++){
						// Only voxels with alpha above zero count, and their chunk-local positions
						// are turned into world positions by adding the chunk's position.
						if (ModelWorld.chunks[c].GetBlock(new Vector3(x,y,z)).a > 0){
							int v = x + (int)ModelWorld.chunks[c].transform.position.x;
							int u = y + (int)ModelWorld.chunks[c].transform.position.y;
							int w = z + (int)ModelWorld.chunks[c].transform.position.z;

							if (v < minX){
								minX = v;
							}
							if (u < minY){
								minY = u;
							}
							if (w < minZ){
								minZ = w;
							}

							if (v+1 > maxX){
								maxX = v + 1;
							}
							if (u+1 > maxY){
								maxY = u + 1;
							}
							if (w+1 > maxZ){
								maxZ = w + 1;
							}
						}
					}
				}
			}
		}

		chunkSizeX = Mathf.Abs(maxX - minX);
		chunkSizeY = Mathf.Abs(maxY - minY);
		chunkSizeZ = Mathf.Abs(maxZ - minZ);
		MonoBehaviour.print(chunkSizeX);

		Color32[,,] b = new Color32[chunkSizeX, chunkSizeY, chunkSizeZ];

		for (int x = 0; x < chunkSizeX; x++){
			for (int y = 0; y < chunkSizeY; y++){
				for (int z = 0; z < chunkSizeZ; z++){
					// Cells are read by world position, so the box's min corner becomes array
					// index zero.
					b[x,y,z] = ModelWorld.GetBlock(new Vector3(minX + x, minY + y, minZ + z));
				}
			}
		}

		// The file goes to the Models folder under Application.dataPath, named after the model.
		ByteToFile(ModelToByte(b), Application.dataPath + "/Models", modelName);
	}

	public static IEnumerator LoadModel(string modelName){
		byte[] b = FileToByte(Application.dataPath + "/Models", modelName);

		Color32[,,] chunk = ByteToModel(b);
		// A missing file ends the load here, before the world is cleared, so the current model
		// stays.
		if (chunk == null){
			yield break;
		}
		
		ModelWorld.ClearChunks();

		List<Vector3> chunksToUpdate = new List<Vector3>();
		
		for (int x = 0; x < chunkSizeX; x++){
			for (int y = 0; y < chunkSizeY; y++){
				for (int z = 0; z < chunkSizeZ; z++){
					// Array index equals world position, so the model is laid out from the world
					// origin.
					Vector3 blockPos = new Vector3(x,y,z);
					
					Vector3 chunkPos = ModelWorld.GetChunkPos(blockPos);
					
					ModelEditorPlayer.player.StartCoroutine(ModelWorld.SetBlockWithNewChunkNoUpdate(blockPos, chunk[x,y,z]));
					
					if (chunksToUpdate.Contains(chunkPos) == false){
						chunksToUpdate.Add(chunkPos);
						// Each chunk is counted once, and when it is not found yet the loop waits
						// a frame before placing more cells, giving the new chunk time to appear.
						if (ModelWorld.GetChunk(chunkPos) == null){
							yield return 0;
						}
					}
				}
			}
		}
		// Meshes are rebuilt once per touched chunk, one chunk per frame, after all cells are set.
		for (int i = 0; i < chunksToUpdate.Count; i++){
			if (ModelWorld.GetChunk(chunksToUpdate[i]) != null){
				ModelWorld.GetChunk(chunksToUpdate[i]).UpdateChunk();
			}
			yield return 0;
		}
		

		yield return 0;
	}

	//for rendering
	public static ModelChunk LoadModelInRenderer(ModelChunk c, string modelName, bool collision){
		byte[] b = FileToByte(Application.dataPath + "/Models", modelName);
		
		Color32[,,] chunk = ByteToModel(b);
		
		// These sizes come from the ByteToModel call just above.
		c.chunkSizeX = chunkSizeX;
		c.chunkSizeY = chunkSizeY;
		c.chunkSizeZ = chunkSizeZ;
		c.Initialize();
		c.SetBlockArray(chunk);
		// UpdateChunk builds the mesh with collision and UpdateChunkNotCol builds it without.
		if (collision){
			c.UpdateChunk();
		}else{
			c.UpdateChunkNotCol();
		}

		return c;
	}
	
	public static Mesh ModelToMesh(){

		int minX = 0;
		int minY = 0;
		int minZ = 0;
		int maxX = 1;
		int maxY = 1;
		int maxZ = 1;
		
		for (int c = 0; c < ModelWorld.chunks.Count; c++){
			for (int x = 0; x < chunkSize; x++){
				for (int y = 0; y < chunkSize; y++){
					for (int z = 0; z < chunkSize; z++){
						if (ModelWorld.chunks[c].GetBlock(new Vector3(x,y,z)).a > 0){
							int v = x + (int)ModelWorld.chunks[c].transform.position.x;
							int u = y + (int)ModelWorld.chunks[c].transform.position.y;
							int w = z + (int)ModelWorld.chunks[c].transform.position.z;
							
							if (v < minX){
								minX = v;
							}
							if (u < minY){
								minY = u;
							}
							if (w < minZ){
								minZ = w;
							}
							
							if (v+1 > maxX){
								maxX = v + 1;
							}
							if (u+1 > maxY){
								maxY = u + 1;
							}
							if (w+1 > maxZ){
								maxZ = w + 1;
							}
						}
					}
				}
			}
		}

		chunkSizeX = Mathf.Abs(maxX - minX);
		chunkSizeY = Mathf.Abs(maxY - minY);
		chunkSizeZ = Mathf.Abs(maxZ - minZ);
		
		Color32[,,] b = new Color32[chunkSizeX, chunkSizeY, chunkSizeZ];
		
		for (int x = 0; x < chunkSizeX; x++){
			for (int y = 0; y < chunkSizeY; y++){
				for (int z = 0; z < chunkSizeZ; z++){
					b[x,y,z] = ModelWorld.GetBlock(new Vector3(minX + x, minY + y, minZ + z));
				}
			}
		}


		// A temporary object with a chunk, a mesh filter and a collider builds the mesh for the
		// copied box.
		GameObject newGO = new GameObject();
		newGO.AddComponent<ModelChunk>();
		newGO.AddComponent<MeshFilter>();
		newGO.AddComponent<MeshCollider>();

		newGO.GetComponent<ModelChunk>().chunkSizeX = chunkSizeX;
		newGO.GetComponent<ModelChunk>().chunkSizeY = chunkSizeY;
		newGO.GetComponent<ModelChunk>().chunkSizeZ = chunkSizeZ;
		newGO.GetComponent<ModelChunk>().Initialize();
		newGO.GetComponent<ModelChunk>().SetBlockArray(b);

		newGO.GetComponent<ModelChunk>().UpdateChunk();
		// Object.Destroy takes effect after the current frame's update, so the next line can still
		// read the mesh.
		Object.Destroy(newGO);


		return newGO.GetComponent<ModelChunk>().GetMesh();
	}
}
