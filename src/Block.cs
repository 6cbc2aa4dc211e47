/*
 * Defines the block types as shared static instances, each with an index, a display name and a
 * transparency flag, and maps a stored index back to its instance. Chunk reads index to cull faces
 * and to pick a texture tile, and reads isTransparent to decide which faces show through. World
 * compares blocks by reference against Block.air, so code should keep using these static instances
 * rather than build equal copies.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Block
{

	public static List<Block> blocks = new List<Block>();

	/// <summary>
	/// Chunk treats index 0 as empty, and indices from 1 up select texture tiles in reading order
	/// of an 8-wide atlas.
	/// </summary>
	public byte index;
	public string name;
	/// <summary>
	/// When true, faces of neighbouring blocks are drawn against this block, and two adjacent
	/// blocks of the same transparent type hide the face between them.
	/// </summary>
	public bool isTransparent;

	public Block(byte index, string name, bool isTransparent)
	{
		this.index = index;
		this.isTransparent = isTransparent;
		this.name = name;
		blocks.Add(air);
		blocks.Add(grass);
		blocks.Add(dirt);
		blocks.Add(stone);
		blocks.Add(ironore);
		blocks.Add(emeraldore);
		blocks.Add(diamondore);
		blocks.Add(sapphireore);
		blocks.Add(rainbowore);
		blocks.Add(sandbrick);
		blocks.Add(glass);
		blocks.Add(stonebrick);
		blocks.Add(brick);
		blocks.Add(wood);
		blocks.Add(dec1);
		blocks.Add(dec2);
		blocks.Add(dec3);
		blocks.Add(dec4);
		blocks.Add(dec5);
		blocks.Add(dec6);
		blocks.Add(dec7);
	}

	//World blocks
	public static Block air = new Block(0, "Air", true);
	public static Block grass = new Block(1, "Grass", false);
	public static Block dirt = new Block(2, "Dirt", false);
	public static Block stone = new Block(3, "Stone", false);
	public static Block ironore = new Block(4, "Iron Ore", false);
	public static Block emeraldore = new Block(5, "Emerald Ore", false);
	public static Block diamondore = new Block(6, "Diamond Ore", false);
	public static Block sapphireore = new Block(7, "Sapphire Ore", false);
	public static Block rainbowore = new Block(8, "Rainbow Ore", false);
	public static Block sandbrick = new Block(9, "Sandbrick", false);
	public static Block glass = new Block(10, "Glass", true);
	public static Block stonebrick = new Block(11, "Stone Brick", false);
	public static Block brick = new Block(12, "Brick", false);
	public static Block wood = new Block(13, "Wood", false);
	public static Block dec1 = new Block(14, "Decorative Block #1", false);
	public static Block dec2 = new Block(15, "Decorative Block #2", false);
	public static Block dec3 = new Block(16, "Decorative Block #3", false);
	public static Block dec4 = new Block(17, "Decorative Block #4", false);
	public static Block dec5 = new Block(18, "Decorative Block #5", false);
	public static Block dec6 = new Block(19, "Decorative Block #6", false);
	public static Block dec7 = new Block(20, "Decorative Block #7", false);

	/// <summary>
	/// Index 1 to 20 returns the matching static instance. Index 0 and every other byte value fall
	/// to the default and return air, so an unknown index reads back as empty.
	/// </summary>
	public static Block GetBlock(byte index)
	{
		switch (index)
		{
			case 1:
				return grass;
			case 2:
				return dirt;
			case 3:
				return stone;
			case 4:
				return ironore;
			case 5:
				return emeraldore;
			case 6:
				return diamondore;
			case 7:
				return sapphireore;
			case 8:
				return rainbowore;
			case 9:
				return sandbrick;
			case 10:
				return glass;
			case 11:
				return stonebrick;
			case 12:
				return brick;
			case 13:
				return wood;
			case 14:
				return dec1;
			case 15:
				return dec2;
			case 16:
				return dec3;
			case 17:
				return dec4;
			case 18:
				return dec5;
			case 19:
				return dec6;
			case 20:
				return dec7;
			default:
				return air;
		}
	}
}
