/*
 * Drives the game scene end to end through the EngineTest helpers. Each test starts the game,
 * feeds it touches, keys or direct calls, and advances simulated time with Scenes.Run or
 * Host.Frame. It then checks scene objects, PlayerPrefs, the saved map folder and the recorded
 * analytics events. PlayerPrefs and the Maps folder outlive Host.Quit, so a later StartGame in the
 * same test reads what the earlier run left, and the order of pause, quit and restart matters.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameSystemsTests : EngineTest
{
	/// <summary>
	/// The folder that map "Map1" is saved to; the tests only check whether it exists, so they
	/// delete it to catch each fresh save.
	/// </summary>
	static string Map1() { return Path.Combine(Application.persistentDataPath, "Maps", "Map1"); }

	[Fact]
	public void TheMapIsSavedAndThePlayerTravels()
	{
		Player player = StartGame();
		// A fixed step makes the distance walked during Scenes.Run(1.7f) repeatable, so the walk
		// reaches the portal every time.
		Time.deltaTime = 0.05f;
		// MenuOpenClose(1) writes the map folder at once; deleting it afterwards lets each later
		// Exists check prove a new save.
		Object.FindObjectOfType<GetCoins>().MenuOpenClose(1);
		Assert.True(Directory.Exists(Map1()));
		Directory.Delete(Map1(), true);

		// Pushing the joystick forward walks the player into the portal at (8, 5, 10).
		Touches(Finger(1, 100, 100, TouchPhase.Began));
		Touches(Finger(1, 100, 200, TouchPhase.Moved));
		Scenes.Run(1.7f);
		// Lifting the finger stops the walk, and the next two seconds give the portal time to move
		// the player before the position is read.
		Touches(Finger(1, 100, 200, TouchPhase.Ended));
		Scenes.Run(2);
		// On the mine island, under the portal's destination (140, 634, -9).
		Assert.Equal(140, player.transform.position.x);
		// Only x is compared exactly; y is compared to two decimals.
		Assert.Equal(634, player.transform.position.y, 2);
		Assert.True(player.mineButton.activeSelf);
		// On arrival at the mine the canvas image switches to the third NewTexture sprite; at
		// start the second is shown.
		Assert.Same(Find<ShowImage>("Canvas").NewTexture[2], Find<ShowImage>("Canvas").theImage.GetComponent<Image>().sprite);
		Assert.True(Directory.Exists(Map1()));
		// The mine button, then a fall below -20, bring the player back to the surface spot.
		player.TeleportToSurface();
		Scenes.Run(3);
		Assert.Equal(new Vector3(14.67f, 5, -4.33f), player.transform.position);
		Assert.False(player.mineButton.activeSelf);
		player.transform.position = new Vector3(14.67f, 5, -30);
		// Seven seconds give the reset time to act before the position is compared exactly.
		Scenes.Run(7);
		Assert.Equal(new Vector3(14.67f, 5, -4.33f), player.transform.position);

		Directory.Delete(Map1(), true);
		// With the folder gone, twenty seconds of play are enough for the game to save the map
		// again with no call from the test.
		Scenes.Run(20);
		Assert.True(Directory.Exists(Map1()));
		Directory.Delete(Map1(), true);
		World.SetBlock(new Vector3(2, 3, 2), Block.air);
		// Pausing alone must save, and the edit just made is what the restart below looks for.
		Host.Pause(true);
		Assert.True(Directory.Exists(Map1()));
		Directory.Delete(Map1(), true);
		Host.Quit();
		Assert.True(Directory.Exists(Map1()));
		// The next start in Main begins from the saved world.
		StartGame();
		Scenes.Run(0.2f);
		// After 0.2 seconds of loading, air at (2, 3, 2) shows that the edited map was read back
		// rather than a fresh one built.
		Assert.Same(Block.air, World.GetBlock(new Vector3(2, 3, 2)));
	}

	[Fact]
	public void JumpsTrampolineAndJetpackAfterFiveMinutes()
	{
		Player player = StartGame();
		Jump jump = player.GetComponent<Jump>();
		jump.jump();
		Scenes.Run(0.2f);
		// The player stands at height 5, so rising past 5.5 within 0.2 seconds shows the jump took
		// effect.
		Assert.True(player.transform.position.y > 5.5f);
		jump.trampoline();
		Host.Frame();
		Assert.True(jump.moveDirection.y > 20);
		Scenes.Run(5);
		// Five seconds after the trampoline launch the player is back at ground height.
		Assert.Equal(5, player.transform.position.y, 2);

		jetPack2 pack = player.GetComponent<jetPack2>();
		pack.flyButton();
		// With only five seconds played, the fly button keeps the jetpack UI hidden.
		Assert.False(pack.jetPackUI.activeSelf);
		// Kept when the app goes to the background, where it may be closed with no quit.
		Host.Pause(true);
		// TimePlayed counts whole seconds: 0.2 + 5 seconds run so far gives 5 at the pause, and
		// one more second gives 6 at quit.
		Assert.Equal(5, PlayerPrefs.GetInt("TimePlayed"));
		Scenes.Run(1);
		Host.Quit();
		Assert.Equal(6, PlayerPrefs.GetInt("TimePlayed"));
		// 299 plus the next second of play makes 300, the five minutes after which the fly button
		// shows the jetpack UI.
		PlayerPrefs.SetInt("TimePlayed", 299);
		player = StartGame();
		Scenes.Run(1);
		player.GetComponent<jetPack2>().flyButton();
		GameObject ui = player.GetComponent<jetPack2>().jetPackUI;
		Assert.True(ui.activeSelf);
		Host.Frame();
		Touches(Finger(1, 700, 50, TouchPhase.Began));
		ui.GetComponent<JetPack>().OnPointerDown(new PointerEventData());
		// Marking the touch Stationary keeps the hold alive across the frames of the next second
		// of thrust.
		Input.touches[0].phase = TouchPhase.Stationary;
		Scenes.Run(1);
		float height = player.transform.position.y;
		Assert.True(height > 9);
		Touches(Finger(1, 700, 50, TouchPhase.Ended));
		// Letting go restores the Jump component's gravity to 5.
		Assert.Equal(5, player.GetComponent<Jump>().gravity);
	}

	[Fact]
	public void CoasterRidesCountAndTheThirdGivesThePickaxe()
	{
		StartGame();
		EnableCart cart = Object.FindObjectOfType<EnableCart>();
		ZenFulcrum.Track.TrackCart rider = cart.GetComponent<ZenFulcrum.Track.TrackCart>();
		for (int ride = 1; ride <= 4; ride++)
		{
			cart.enableCart();
			Assert.True(rider.enabled);
			Assert.Same(cart.track1, rider.CurrentTrack);
			// While riding, the cart's Rigidbody is unconstrained; after the ride it is frozen
			// again.
			Assert.Equal(RigidbodyConstraints.None, cart.GetComponent<Rigidbody>().constraints);
			cart.disableCart();
			Assert.False(rider.enabled);
			Assert.Equal(RigidbodyConstraints.FreezeAll, cart.GetComponent<Rigidbody>().constraints);
			// The count reaches one at the end of the third ride and stays one after the fourth,
			// so the pickaxe is given only once.
			Assert.Equal(ride >= 3 ? 1 : 0, Items("Rainbow Pickaxe"));
		}
		cart.enableImage();
		Assert.True(cart.coasterAd.activeSelf);
		cart.disableImage();
		Assert.False(cart.coasterAd.activeSelf);
	}

	[Fact]
	public void AdsAreSpacedAndRewardsGiven()
	{
		Player player = StartGame();
		Ads ads = player.GetComponent<Ads>();
		ads.ShowInterstitial(45);
		// At game start, before 45 seconds have passed, an interstitial logs nothing.
		Assert.DoesNotContain("AD", Analytics.events);
		Time.deltaTime = 1;
		Scenes.Run(46);
		ads.ShowInterstitial(45);
		ads.ShowInterstitial(45);
		ads.ShowSkippableVideoAd(45);
		// After 46 seconds only the first of the three requests logs a pair of events; the second
		// interstitial and the skippable video come too soon after it.
		Assert.Equal(new[] { "L0AD", "AD" }, Analytics.events);
		// AdOpen is written as 0 rather than left unset, which HasKey tells apart from GetInt's
		// default of 0.
		Assert.Equal(0, PlayerPrefs.GetInt("AdOpen"));
		Assert.True(PlayerPrefs.HasKey("AdOpen"));
		Object.FindObjectOfType<PickaxePanel>().watchVideoAd();
		Assert.Equal(1, Items("Diamond Pickaxe"));
		// The rewarded video is not held back by the spacing: it logs its own pair plus
		// "RewardedVid" and grants the Diamond Pickaxe.
		Assert.Equal(new[] { "L0AD", "AD", "L0AD", "AD", "RewardedVid" }, Analytics.events);
		Object.FindObjectOfType<Inits>().analytic("opened");
		Object.FindObjectOfType<CrossP>().loadApp();
		// Events from index 5 onward follow the five ad events logged above.
		Assert.Equal(new[] { "opened", "CrossP" }, Analytics.events.GetRange(5, 2));
	}

	[Fact]
	public void FirstRunGivesTheStartingItemOnceAndTheForestPortalMoves()
	{
		Player player = StartGame();
		Scenes.Run(1);
		Assert.Equal(1, Items("Bronze Pickaxe"));
		Assert.Equal(1, PlayerPrefs.GetInt("Inited"));
		Host.Quit();
		player = StartGame();
		Scenes.Run(1.5f);
		// Inited, kept in PlayerPrefs across the quit, stops the second start from handing out the
		// Bronze Pickaxe again.
		Assert.Equal(0, Items("Bronze Pickaxe"));

		Inits inits = Object.FindObjectOfType<Inits>();
		inits.TreeTap();
		inits.TeleportToForest();
		// The forest teleport swaps the forest panel for the forest text.
		Assert.Equal(new Vector3(75, 16, -160), player.transform.position);
		Assert.False(inits.forestPanel.activeSelf);
		Assert.True(inits.forestText.activeSelf);
	}

	[Fact]
	public void ScreensAndHelpersCycleAndTheDebugKeysAct()
	{
		StartGame();
		ShowImage showImage = Find<ShowImage>("Canvas");
		Assert.Same(showImage.NewTexture[1], showImage.theImage.GetComponent<Image>().sprite);
		Scenes.Run(5);
		// The splash image is hidden again within five seconds.
		Assert.False(showImage.theImage.activeSelf);

		GameObject button = Scenes.Make("AnimationButton");
		ChangeButtonText names = button.AddComponent<ChangeButtonText>();
		names.AnimationNames = new[] { "Wave", "Run", "Idle" };
		Scenes.Make("Label", button.transform).AddComponent<Text>();
		Material[] materials = { new Material(), new Material(), new Material() };
		ChangeShader shader = button.AddComponent<ChangeShader>();
		button.AddComponent<MeshRenderer>();
		shader.material = materials;
		// One frame runs the new components' start-up, which puts the first material on the
		// renderer.
		Host.Frame();
		Assert.Same(materials[0], button.GetComponent<Renderer>().sharedMaterial);
		string shown = "";
		for (int i = 0; i < 4; i++)
		{
			names.ChangeText();
			shader.ChangeShaderButtonClicked();
			shown += button.GetComponentInChildren<Text>().text + " ";
		}
		// Three names cycle, so the fourth click wraps back to the first.
		Assert.Equal("Wave Run Idle Wave ", shown);
		// The material index also wraps: it starts at 0, and four advances over three materials
		// give 4 mod 3 = 1.
		Assert.Same(materials[1], button.GetComponent<Renderer>().sharedMaterial);

		for (int i = 0; i < 3; i++)
			Find<S_Inventory.InventoryManager>("InventoryManagerC#").AddItem(Scenes.Make("Emerald Ore").transform, true);
		// Debug keys: LeftShift empties the three Emerald Ore, CapsLock sets coins to 10000, and
		// RightShift removes the Coins key altogether.
		Key(KeyCode.LeftShift);
		Assert.Equal(0, Items("Emerald Ore"));
		Key(KeyCode.CapsLock);
		Assert.Equal(10000, PlayerPrefs.GetInt("Coins"));
		Key(KeyCode.RightShift);
		Assert.False(PlayerPrefs.HasKey("Coins"));

		GameObject world = GameObject.Find("CHUNKPARENT/CHUNKPARENT2");
		Assert.True(world.activeSelf);
		// Loading the MineRun scene deactivates the world's chunk parent within one frame.
		SceneManager.LoadScene("MineRun");
		Host.Frame();
		Assert.False(world.activeSelf);
	}
}
