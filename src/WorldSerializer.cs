using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class WorldSerializer {

	//Chunk to byte save
	public static byte[] ChunkToByte(Block[,,] chunk){

		List<byte> bytes = new List<byte>();


		for (int x=0;x<chunkSize;x++){
			for (int y=0;y<chunkSize;y++){
				for (int z=0;z<chunkSize;z++){
					bytes.Add(chunk[x,y,z].index);
				}
			}
		}

		return bytes.ToArray();
	}

	//Byte to chunk load
	public static Block[,,] ByteToChunk(byte[] b){

		Block[,,] chunk = new Block[chunkSize,chunkSize,chunkSize];

		int index = 0;
		for (int x=0;x<chunkSize;x++){
			for (int y=0;y<chunkSize;y++){
				for (int z=0;z<chunkSize;z++){
					chunk[x,y,z] = Block.GetBlock(b[index]);
					index++;
				}
			}
		}

		return chunk;
	}

	//Chunk byte to file save
	public static void ByteToFile(byte[] b,string path,string name ,int index){
		
		if (!Directory.Exists(path +"/"+ name)){
			Directory.CreateDirectory(path +"/"+ name);
		}
		
		FileStream fs = new FileStream(path + "/" + name +"/" + "chunk_" + index + ".sav", FileMode.Create);

		// Only chunk files are compressed. FileToByte decompresses them, while the chunk info file
		// is stored raw.
		b = CLZF2.Compress(b);

		fs.Write(b,0,b.Length);
		fs.Close();
	}
	
	//Chunk file to Byte load
	public static byte[] FileToByte(string path,string name ,int index){

		if(!Directory.Exists(path +"/"+ name)){
			return null;
		}
		
		FileStream fs = new FileStream(path + "/" + name + "/" + "chunk_" + index + ".sav", FileMode.Open);
		
		byte[] b = new byte[fs.Length];
		
		for (int i=0;i < fs.Length;i++){
			b[i] = (byte)fs.ReadByte();
		}
		
		fs.Close();

		b = CLZF2.Decompress(b);
		return b;
	}

	//Map info serializer
	public static byte[] GetChunkInfo(List<Chunk> chunks){

		List<byte> bytes = new List<byte>();
	

		// The minimums start at 0, so only negative positions move them.
		int minX = 0,minY = 0,minZ = 0;

		for (int i=0;i < chunks.Count;i++){
			if (chunks[i].transform.position.x < minX){
				minX = (int)chunks[i].transform.position.x;
			}
			if (chunks[i].transform.position.y < minY){
				minY = (int)chunks[i].transform.position.y;
			}
			if (chunks[i].transform.position.z < minZ){
				minZ = (int)chunks[i].transform.position.z;
			}
		}

		int minAX = Mathf.Abs(minX);
		int minAY = Mathf.Abs(minY);
		int minAZ = Mathf.Abs(minZ);

		// Header is four 4-byte ints: the chunk count, then the absolute values of the smallest x,
		// y and z.
		bytes.AddRange(BitConverter.GetBytes(chunks.Count));
		bytes.AddRange(BitConverter.GetBytes(minAX));
		bytes.AddRange(BitConverter.GetBytes(minAY));
		bytes.AddRange(BitConverter.GetBytes(minAZ));

		// Each chunk adds three ints: its grid cell counted from the minimum corner. For example,
		// with minX -32, a chunk at x 16 stores (16+32)/16 = 3.
		for (int i=0;i < chunks.Count;i++){
			bytes.AddRange(BitConverter.GetBytes((int)((chunks[i].transform.position.x-minX)/chunkSize)));
			bytes.AddRange(BitConverter.GetBytes((int)((chunks[i].transform.position.y-minY)/chunkSize)));
			bytes.AddRange(BitConverter.GetBytes((int)((chunks[i].transform.position.z-minZ)/chunkSize)));
		}
		return bytes.ToArray();
	}

	//Map info byte file save
	public static void ChunkInfoToFile(byte[] b,string path,string name){
		
		if (!Directory.Exists(path +"/"+ name)){
			Directory.CreateDirectory(path +"/"+ name);
		}
		
		FileStream fs = new FileStream(path + "/" +name +"/"+"chunk_info.sav", FileMode.Create);
		
		fs.Write(b,0,b.Length);
		fs.Close();
	}

	//Map info file load
	public static byte[] FileToChunkInfo(string path,string name){

		if (!Directory.Exists(path +"/"+ name)){
			return null;
		}

		FileStream fs = new FileStream(path +"/"+ name +"/" + "chunk_info.sav", FileMode.Open);

		byte[] b = new byte[fs.Length];
				
		for (int i=0;i < fs.Length;i++){
			b[i] = (byte)fs.ReadByte();
		}
		fs.Close();

		return b;
	}

	//Map byte info to file per chunk load
	public static IEnumerator LoadMap(string mapname){
		
		byte[] b = FileToChunkInfo(Application.persistentDataPath + "/Maps",mapname);

		if (b == null){
			yield break;
		}
	
		// Maps saved before the values took ints hold one byte each: 4, then 3 per chunk.
		int width = b.Length == 4 + 3 * b[0] ? 1 : 4;
		// Starts at 3 values in, because offset+width points at the first entry after the four
		// header values.
		int offset = 3 * width;
		float minX = ReadValue(b,width,width);
		float minY = ReadValue(b,2 * width,width);
		float minZ = ReadValue(b,3 * width,width);
	
		for (int i=0;i < ReadValue(b,0,width);i++){
			
			// Reverses GetChunkInfo's encoding: 3*16-32 gives back x 16. This uses
			// Chunk.chunkSize, which must equal the chunkSize used when saving.
			Vector3 currentPos = new Vector3(ReadValue(b,offset+width,width)*Chunk.chunkSize-minX,ReadValue(b,offset+2*width,width)*Chunk.chunkSize-minY,ReadValue(b,offset+3*width,width)*Chunk.chunkSize-minZ);
		
			if (World.GetChunk(currentPos) == null){
				GameObject clone = GameObject.Instantiate(World.chunkFab,currentPos,Quaternion.identity);
				clone.transform.SetParent(GameObject.Find("CHUNKPARENT/CHUNKPARENT2").transform);
				clone.GetComponent<Chunk>().Initialize();
				yield return 0;
				// Chunk file i belongs to entry i, because SaveMap writes both in World.chunks
				// order.
				clone.GetComponent<Chunk>().SetBlockArray(ByteToChunk(FileToByte(Application.persistentDataPath + "/Maps",mapname,i)));
				clone.GetComponent<Chunk>().UpdateChunk();
			}else{
				World.GetChunk(currentPos).SetBlockArray(ByteToChunk(FileToByte(Application.persistentDataPath + "/Maps",mapname,i)));
				World.GetChunk(currentPos).UpdateChunk();
			}
			offset+=3 * width;
			yield return 0;
		}
		yield return 0;
	}
	
	//Map byte info to file save
	public static void SaveMap(string mapname){
		// Saves only when there are at least four chunks and the player is grounded.
		if (World.chunks.Count >= 4 && GameObject.Find("FPTouchPlayer").GetComponent<CharacterController>().isGrounded){
			ChunkInfoToFile(GetChunkInfo(World.chunks),Application.persistentDataPath + "/Maps",mapname);
			for (int i=0;i<World.chunks.Count;i++){
				ByteToFile(ChunkToByte(World.chunks[i].GetBlockArray()),Application.persistentDataPath + "/Maps",mapname,i);
			}
		}
	}

	static int ReadValue(byte[] b,int at,int width){
		return width == 1 ? b[at] : BitConverter.ToInt32(b,at);
	}

	static int chunkSize = 16;
}
