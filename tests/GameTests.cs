/*
 * Exercises the Main scene's player actions: each test aims the camera at a world point and
 * presses, taps or holds the mouse or a finger over simulated time. It then checks the blocks left
 * in the world, inventory counts through Items, and the Coins, XP and other PlayerPrefs values the
 * game keeps. Hold is the usual long press, and the timers for breaking, chopping and fishing
 * count the frames it keeps the button down. Tests that quit and start again rely on PlayerPrefs
 * to carry state over.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using S_Inventory;
using Xunit;

/// <summary>The mobile game's jobs in scene "Main", its player standing at (8, 5, 0) with the camera at (8, 5.8, 0).</summary>
public class GameTests : EngineTest
{
	/// <summary>Holds the touch for the given seconds, then lets go.</summary>
	static void Hold(float seconds)
	{
		// The button stays down for every frame Scenes.Run advances, and the Mouse call then
		// releases it.
		Input.SetMouseButton(0, true);
		Scenes.Run(seconds);
		Mouse(0, false);
	}

	/// <summary>
	/// A missing Coins key reads as 0, GetInt's default.
	/// </summary>
	static int Coins() { return PlayerPrefs.GetInt("Coins"); }

	[Fact]
	public void HoldingOnAVoxelMinesItAndMovingOffCancels()
	{
		Player player = StartGame();
		// The aim point lies on the top face of the grass block at (8, 3, 2), the block that is
		// then mined.
		Aim(new Vector3(8.5f, 4, 2.5f));
		// A finger held at the screen's centre is also the mouse there.
		Touches(Finger(1, Screen.width / 2, Screen.height / 2, TouchPhase.Began));
		Input.touches[0].phase = TouchPhase.Stationary;
		Scenes.Run(2);
		// Half the bar after two seconds, and the block gone after 4.05, mean the block takes
		// about four seconds to break here; the range allows for frame steps.
		Assert.InRange(player.loadingBar.transform.localScale.x, 0.45f, 0.55f);
		Assert.True(player.breaking);
		Scenes.Run(2.05f);
		Touches(Finger(1, Screen.width / 2, Screen.height / 2, TouchPhase.Ended));
		Assert.Same(Block.air, World.GetBlock(new Vector3(8, 3, 2)));
		Assert.Equal(1, Items("Grass"));
		Assert.Equal(1, Coins());
		Assert.Equal(3, PlayerPrefs.GetInt("XP"));

		Input.SetMouseButton(0, true);
		Scenes.Run(1);
		// Moving the aim to another voxel mid-hold resets the bar to 0 and ends breaking.
		Aim(new Vector3(10.5f, 4, 2.5f));
		Host.Frame();
		Assert.Equal(0, player.loadingBar.transform.localScale.x);
		Assert.False(player.breaking);
	}

	[Fact]
	public void TappingAVoxelBuildsTheSelectedBlock()
	{
		Player player = StartGame();
		// The fourth entry of player.blocks is the stone block, so the inventory holds one Stone.
		Find<InventoryManager>("InventoryManagerC#").AddItem(Object.Instantiate(player.blocks[3]).transform, true);
		// The tap on skill-bar slot 0, as the inventory's slot button does it.
		PlayerPrefs.SetString("ItemSelected", "Stone");
		Equipt equipt = player.GetComponent<Equipt>();
		equipt.selectedBlock = 0;
		equipt.EquiptNow("Stone", 3);
		Aim(new Vector3(8.5f, 4, 2.5f));
		Mouse(0, true);
		Mouse(0, false);
		// Aiming at the top face of (8, 3, 2) places the block one above it, and the single Stone
		// is used up.
		Assert.Same(Block.stone, World.GetBlock(new Vector3(8, 4, 2)));
		Assert.Equal(0, Items("Stone"));
	}

	[Fact]
	public void ChoppingTreesGivesWoodAndTheTenthAPickaxe()
	{
		// Starting at 8 cut trees, the first chop makes 9 and the second makes 10, the count that
		// gives the Stone Pickaxe.
		PlayerPrefs.SetInt("TreesCut", 8);
		Player player = StartGame();
		Time.deltaTime = 0.05f;
		// The forest portal puts the player on the forest floor beside the tree.
		Object.FindObjectOfType<Inits>().TeleportToForest();
		Scenes.Run(0.5f);
		Aim(new Vector3(76.5f, 15.5f, -160));
		GameObject tree = GameObject.Find("Tree");
		Hold(4.1f);
		// Each tree gives two Wood and 5 XP, and the forest text counts down the trees still
		// needed.
		Assert.Equal(2, Items("Wood"));
		Assert.False(tree.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(5, PlayerPrefs.GetInt("XP"));
		Assert.Equal("CHOP DOWN 1 MORE TREES!", player.forestText.GetComponent<Text>().text);
		Scenes.Run(15);
		// After fifteen seconds the tree's collider is back on, so it can be chopped again.
		Assert.True(tree.GetComponent<BoxCollider>().enabled);
		Hold(4.1f);
		Assert.Equal(10, PlayerPrefs.GetInt("TreesCut"));
		Assert.Equal(1, Items("Stone Pickaxe"));
		Assert.False(player.forestText.activeSelf);
		Scenes.Run(9.5f);
		// The tree grows back between 9.5 and 10.5 seconds after the hold ends.
		Assert.False(tree.GetComponent<MeshRenderer>().enabled);
		Scenes.Run(1);
		Assert.True(tree.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void MineIslandRefillsAndGivesTheTexturesBlock()
	{
		Player player = StartGame();
		MineIsland mine = Object.FindObjectOfType<MineIsland>();
		// Every mine block wears texture "1", "2" or "3".
		Assert.All(mine.blocks, b => Assert.Contains(b.GetComponent<Renderer>().material.mainTexture.name, new[] { "1", "2", "3" }));
		// Standing on the mine where the portal puts the player.
		player.transform.position = new Vector3(140, 634, -9);
		GameObject block = mine.blocks[2];
		Aim(block.transform.position + Vector3.up * 0.5f);
		// The texture's name is parsed as a block index, and that block's name is the item the
		// mine should award.
		string item = Block.GetBlock(byte.Parse(block.GetComponent<Renderer>().material.mainTexture.name)).name;
		Hold(4.1f);
		Assert.False(block.GetComponent<MeshRenderer>().enabled);
		Assert.Equal(1, Items(item));
		Assert.Equal(1, Coins());
		Assert.Equal(4, PlayerPrefs.GetInt("XP"));
		// Eleven seconds refill the mined block.
		Scenes.Run(11);
		Assert.True(block.GetComponent<MeshRenderer>().enabled);
	}

	[Fact]
	public void MineUpgradesCostCoinsAndGoInOrder()
	{
		StartGame();
		MineIsland mine = Object.FindObjectOfType<MineIsland>();
		Find<CoinManager>("Canvas").AddCoins(2000);
		mine.UpgradeMine(2);
		Assert.Equal(1, PlayerPrefs.GetInt("MineLevel"));
		mine.UpgradeMine(1);
		mine.UpgradeMine(3);
		Assert.Equal(2, PlayerPrefs.GetInt("MineLevel"));
		mine.UpgradeMine(2);
		mine.UpgradeMine(3);
		Assert.Equal(4, PlayerPrefs.GetInt("MineLevel"));
		// Coins fall from 2000 to 300, so the upgrades to level 4 cost 1700 in all.
		Assert.Equal(300, Coins());
		mine.UpgradeMenu(1);
		Assert.True(mine.upgradeMinePanel.activeSelf);
		// At level 4 the menu opens with none of its upgrade buttons shown.
		Assert.All(mine.buttonsU, b => Assert.False(b.activeSelf));
	}

	[Fact]
	public void FishingCatchesSomeFishAndEatingOneHeals()
	{
		Player player = StartGame();
		player.GetComponent<Equipt>().EquiptNow("Rainbow Pickaxe", 0);
		Health health = Find<Health>("HealthBar");
		player.transform.position = new Vector3(22.5f, 5, 0);
		Aim(new Vector3(26, 4.5f, 0));
		Hold(12.1f);
		int fish = PlayerPrefs.GetInt("Fish");
		// The catch is random, so only a range is checked.
		Assert.InRange(fish, 6, 16);
		// Health drains about 0.01 every three seconds: 0.04 over the 12.1-second hold and 0.01
		// over the three seconds after eating.
		Assert.Equal(0.96f, health.health, 3);
		health.eatFish();
		Assert.Equal(1, health.health);
		// Eating uses one fish, and the label shows the count left.
		Assert.Equal((fish - 1).ToString(), health.fishC.text);
		Scenes.Run(3);
		Assert.Equal(0.99f, health.healthBar.transform.localScale.x, 3);
	}

	[Fact]
	public void CoinsAndXPRaiseTheLevelWithoutSurplus()
	{
		Player player = StartGame();
		CoinManager coins = Find<CoinManager>("Canvas");
		coins.AddCoins(5);
		coins.RemoveCoins(2);
		Assert.Equal("3", coins.coinT.text);
		Level level = player.GetComponent<Level>();
		// 18 XP fills 0.9 of the bar, so a level takes 20 XP.
		level.AddXP(18);
		Assert.Equal(0.9f, level.levelPanel.transform.localScale.x, 3);
		level.AddXP(5);
		// 23 XP raises the level, and the 3 left over are dropped rather than carried. The
		// level-up adds 20 coins to the 3 already held, making "23", and opens the spin game.
		Assert.Equal(0, PlayerPrefs.GetInt("XP"));
		Assert.Equal("Level 2", level.levelText.GetComponent<Text>().text);
		Assert.Equal("23", coins.coinT.text);
		Assert.True(level.spinGame.activeSelf);
	}

	[Fact]
	public void SpinGameGivesFiveOfTheShownBlockThenWaitsAMinute()
	{
		Player player = StartGame();
		Time.deltaTime = 1;
		// Forty-six one-second frames pass the 45-second ad spacing seen in the ads test, so the
		// spin's ad can log "AD".
		Scenes.Run(46);
		Time.deltaTime = 0.02f;
		GameObject spin = player.GetComponent<Level>().spinGame;
		SpinGame game = spin.GetComponent<SpinGame>();
		spin.SetActive(true);
		Host.Frame();
		game.playBlockGame();
		Assert.True(game.levelUpBlock.activeSelf);
		Scenes.Run(0.5f);
		game.Stop();
		string shown = game.blockimg.GetComponent<RawImage>().texture.name;
		Scenes.Run(1);
		// Five of the block whose texture was showing when the wheel stopped go into the
		// inventory.
		Assert.Equal(5, Items(shown));
		Assert.False(spin.activeSelf);
		Assert.Contains("AD", UnityEngine.Analytics.Analytics.events);

		spin.SetActive(true);
		game.playBlockGame();
		// A second play at once is refused: the block stays hidden and the panel closes.
		Assert.False(game.levelUpBlock.activeSelf);
		Assert.False(spin.activeSelf);
	}

	[Fact]
	public void EquippingShowsOneModelWithItsTextureAndBreakTime()
	{
		Player player = StartGame();
		Equipt equipt = player.GetComponent<Equipt>();
		equipt.EquiptNow("Iron Pickaxe", 0);
		Assert.True(equipt.pickaxe.activeSelf && equipt.Pickaxe);
		Assert.False(equipt.block.activeSelf || equipt.axe.activeSelf || equipt.Block);
		Assert.Equal("Iron", equipt.pickaxe.GetComponent<Renderer>().material.mainTexture.name);
		// Each tool sets its own break time: 3 for the Iron Pickaxe, 4 for a held block and 2 for
		// the Diamond Axe.
		Assert.Equal(3, equipt.breaktime);
		equipt.EquiptNow("Emerald Ore", 5);
		Assert.True(equipt.block.activeSelf && equipt.Block);
		Assert.Equal("Emerald Ore", equipt.block.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(4, equipt.breaktime);
		Assert.Equal(5, equipt.blockIndex);
		equipt.EquiptNow("Diamond Axe", 0);
		Assert.True(equipt.Axe && equipt.axe.activeSelf);
		Assert.Equal(2, equipt.breaktime);
		// Equipping a tool leaves blockIndex at the last block equipped.
		Assert.Equal(5, equipt.blockIndex);
		// Stone Brick's and the decorative blocks' items are named as Equipt reads them.
		foreach (byte index in new byte[] { Block.stonebrick.index, Block.dec3.index })
		{
			equipt.EquiptNow(player.blocks[index].name, index);
			Assert.Same(equipt.blocks[index], equipt.block.GetComponent<Renderer>().material.mainTexture);
		}
	}

	[Fact]
	public void BuyingThePetKeepsItsName()
	{
		StartGame();
		Aim(new Vector3(4, 5, 0));
		Mouse(0, true);
		Mouse(0, false);
		Pet pet = Object.FindObjectOfType<Pet>();
		Assert.True(pet.panelP.activeSelf);
		Find<CoinManager>("Canvas").AddCoins(300);
		pet.dogName.text = "Rex";
		pet.buyDog();
		// The dog costs 250 of the 300 coins.
		Assert.Equal(50, Coins());
		Assert.False(pet.panelP.activeSelf);
		Assert.Same(pet.petTexture, pet.dog.GetComponent<Renderer>().material);

		Host.Quit();
		StartGame();
		// The name typed before buying is shown again after a restart.
		Assert.Equal("Rex", Object.FindObjectOfType<Pet>().buyText.GetComponent<TextMesh>().text);
	}
}
