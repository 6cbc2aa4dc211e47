/*
 * Checks the voxel world's core: chunk meshing with its face and texture rules, edits that create
 * chunks or fill boxes, saving and loading maps, and path finding over blocks. Each test builds a
 * small scene through the Scenes helpers and starts World, WorldSerializer or PathFinder
 * coroutines on a scene object. Scenes.Run or Host.Frame must then advance them before blocks,
 * chunks or meshes are read, because the coroutines' results only appear after those frames.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests : EngineTest
{
	[Fact]
	public void ChunkMeshDrawsOnlyTheFacesTheRulesAllow()
	{
		Scenes.EmptyWorld();
		World.CreateChunk(new Vector3(3, 3, 3));
		// A created chunk is registered only after a frame has passed.
		Assert.Empty(World.chunks);
		Host.Frame();
		Chunk chunk = World.GetChunk(Vector3.zero);
		World.SetBlockNoUpdate(new Vector3(1, 1, 1), Block.stone);
		World.SetBlockNoUpdate(new Vector3(2, 1, 1), Block.glass);
		World.SetBlockNoUpdate(new Vector3(3, 1, 1), Block.glass);
		World.SetBlockNoUpdate(new Vector3(5, 1, 1), Block.dec4);
		chunk.UpdateChunk();
		Mesh mesh = chunk.GetComponent<MeshFilter>().mesh;
		// Stone keeps its face toward glass; glass hides its face toward stone and toward glass.
		Assert.Equal(21 * 4, mesh.vertices.Length);
		Assert.Equal(21 * 6, mesh.triangles.Length);
		Assert.Same(mesh, chunk.GetComponent<MeshCollider>().sharedMesh);
		// Stone, index 3, is the third tile of the top row; glass, index 10, the second of the next.
		Assert.Equal(new Vector2(0.25f, 0.875f), mesh.uv[0]);
		Assert.Equal(new Vector2(0.125f, 0.75f), mesh.uv[6 * 4]);
		// Decorative Block #4, index 17, is the first tile of the third row.
		Assert.Equal(new Vector2(0, 0.625f), mesh.uv[15 * 4]);
	}

	[Fact]
	public void EditsMakeChunksAndFillBoxesEitherWay()
	{
		World world = Scenes.EmptyWorld();
		world.StartCoroutine(World.SetBlockWithNewChunk(new Vector3(-0.5f, 2, -1), Block.stone));
		// The chunk exists only once the coroutine has run.
		Assert.Null(World.GetChunk(new Vector3(-1, 2, -1)));
		Scenes.Run(0.1f);
		// Chunks are 16 wide and aligned to multiples of 16, so x −0.5 rounds to block −1, which
		// lies in the chunk at −16.
		Assert.Equal(new Vector3(-16, 0, -16), World.GetChunk(new Vector3(-1, 2, -1)).transform.position);
		Assert.Same(Block.stone, World.GetBlock(new Vector3(-1, 2, -1)));
		// No chunk covers (1, 2, 1), so GetBlock returns null rather than air.
		Assert.Null(World.GetBlock(new Vector3(1, 2, 1)));

		// The corners are given high-to-low, and the 3 × 3 × 3 box still fills; it straddles the
		// chunk boundary between x 15 and 16.
		world.StartCoroutine(World.Fill(new Vector3(17, 3, 3), new Vector3(15, 1, 1), Block.brick, world));
		Scenes.Run(0.2f);
		for (int x = 15; x <= 17; x++)
			for (int y = 1; y <= 3; y++)
				Assert.Same(Block.brick, World.GetBlock(new Vector3(x, y, 2)));
		Assert.Same(Block.air, World.GetBlock(new Vector3(14, 1, 1)));
		Assert.NotEmpty(World.GetChunk(new Vector3(15, 1, 1)).GetComponent<MeshFilter>().mesh.vertices);

		world.StartCoroutine(World.Fill(new Vector3(15, 1, 1), new Vector3(15, 3, 3), Block.air, world));
		world.StartCoroutine(World.SetBlocks(new[] { new Vector3(16, 1, 1) }, new[] { Block.air }, world));
		Scenes.Run(0.2f);
		// Clearing the x = 15 slab empties every brick the lower chunk held, so its rebuilt mesh
		// has no vertices.
		Assert.Empty(World.GetChunk(new Vector3(15, 1, 1)).GetComponent<MeshFilter>().mesh.vertices);
		Assert.Same(Block.brick, World.GetBlock(new Vector3(17, 1, 1)));
	}

	[Fact]
	public void MapsAreSavedUnderTheirNamesAndLoadedBack()
	{
		Scenes.Builder();
		World world = Object.FindObjectOfType<World>();
		// A chunk at x -304, further from the origin than a byte counts.
		world.StartCoroutine(World.SetBlockWithNewChunk(new Vector3(-300, 3, 5), Block.brick));
		Scenes.Run(0.1f);
		string maps = Path.Combine(Application.persistentDataPath, "Maps");
		World.SetBlock(new Vector3(5, 3, 5), Block.brick);
		WorldSerializer.SaveMap("A");
		World.SetBlock(new Vector3(5, 3, 5), Block.air);
		WorldSerializer.SaveMap("B");
		// Each map gets a folder of its own, and a chunk file decompresses to one byte for each of
		// a chunk's 16 × 16 × 16 blocks.
		Assert.Equal(6, Directory.GetFiles(Path.Combine(maps, "A")).Length);
		Assert.Equal(16 * 16 * 16, CLZF2.Decompress(File.ReadAllBytes(Path.Combine(maps, "A", "chunk_0.sav"))).Length);

		world.StartCoroutine(WorldSerializer.LoadMap("A"));
		Scenes.Run(0.2f);
		Assert.Same(Block.brick, World.GetBlock(new Vector3(5, 3, 5)));

		foreach (Chunk chunk in World.chunks)
			Object.Destroy(chunk.gameObject);
		// The list is emptied as well as the objects destroyed, and a frame lets the destroys
		// finish, so map B loads into an empty world.
		World.chunks.Clear();
		Host.Frame();
		world.StartCoroutine(WorldSerializer.LoadMap("B"));
		Scenes.Run(0.3f);
		Assert.Same(Block.air, World.GetBlock(new Vector3(5, 3, 5)));
		Assert.Same(Block.grass, World.GetBlock(new Vector3(5, 2, 5)));
		Assert.Same(Block.brick, World.GetBlock(new Vector3(-300, 3, 5)));
		// After map B loads, the chunk parent holds five children, with no chunk left from before.
		Assert.Equal(5, GameObject.Find("CHUNKPARENT/CHUNKPARENT2").transform.childCount);

		// A map saved with a byte for each value, before they took ints, still loads.
		Directory.CreateDirectory(Path.Combine(maps, "Old"));
		File.WriteAllBytes(Path.Combine(maps, "Old", "chunk_info.sav"), new byte[] { 1, 0, 0, 0, 0, 0, 0 });
		File.WriteAllBytes(Path.Combine(maps, "Old", "chunk_0.sav"), CLZF2.Compress(Enumerable.Repeat(Block.brick.index, 16 * 16 * 16).ToArray()));
		world.StartCoroutine(WorldSerializer.LoadMap("Old"));
		Scenes.Run(0.1f);
		Assert.Same(Block.brick, World.GetBlock(new Vector3(5, 3, 5)));
	}

	[Fact]
	public void LoadingAMissingMapChangesNothing()
	{
		World world = Scenes.Ground();
		world.StartCoroutine(WorldSerializer.LoadMap("none"));
		Scenes.Run(0.1f);
		// The four ground chunks and their grass stay as they were.
		Assert.Equal(4, World.chunks.Count);
		Assert.Same(Block.grass, World.GetBlock(new Vector3(5, 3, 5)));
	}

	[Fact]
	public void PathFindingClimbsAStepAndFailsOnAWalledGoal()
	{
		World world = Scenes.EmptyWorld();
		world.StartCoroutine(World.Fill(new Vector3(0, 0, 0), new Vector3(8, 0, 2), Block.stone, world));
		Scenes.Run(0.2f);
		// A one-block step across the floor at x = 4 stands between start and goal.
		world.StartCoroutine(World.Fill(new Vector3(4, 1, 0), new Vector3(4, 1, 2), Block.stone, world));
		Scenes.Run(0.2f);
		PathFinder finder = Scenes.Make("PathFinder").AddComponent<PathFinder>();
		finder.StartCoroutine(finder.FindPath(new Vector3(1, 1, 1), new Vector3(6, 1, 1)));
		Scenes.Run(0.1f);
		List<Vector3> path = finder.GetPath();
		Assert.Equal(new Vector3(1, 1, 1), path[0]);
		Assert.Equal(new Vector3(6, 1, 1), path[path.Count - 1]);
		// Walking from (1, 1, 1) to (6, 1, 1), the path passes over the step at height 2.
		Assert.Contains(new Vector3(4, 2, 1), path);

		world.StartCoroutine(World.Fill(new Vector3(5, 1, 0), new Vector3(7, 2, 2), Block.brick, world));
		Scenes.Run(0.2f);
		World.SetBlock(new Vector3(6, 1, 1), Block.air);
		// The goal becomes a two-high pocket with brick on every side.
		World.SetBlock(new Vector3(6, 2, 1), Block.air);
		finder.StartCoroutine(finder.FindPath(new Vector3(1, 1, 1), new Vector3(6, 1, 1)));
		Scenes.Run(0.1f);
		Assert.True(finder.pathReady);
		// The search finishes with pathReady set, but no path exists, so GetPath returns null.
		Assert.Null(finder.GetPath());
	}
}
