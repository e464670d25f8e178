/*
 * Tests truckSelection as the bike or rider picker: browsing, stat bars, buying with saved cash,
 * store rewards and the scenes its buttons load. Screen builds three entries with per-entry stat
 * arrays, costs of 0, 500 and 1000 and a lock array, then runs one frame so the picker
 * initialises. Ownership and cash live in PlayerPrefs, so rebuilding the screen shows what
 * persisted. Preset ads SDK answers decide whether a video or purchase call succeeds. The last
 * test checks that the chosen bike number picks a body colour, which bike's parts are shown, and
 * the wheel rotation.
 */
using System;
using System.Linq;
using BeeAdsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Game;

public class SelectionScreenTests
{
	/// <summary>The bike or rider screen as its scene holds it: three entries costing 0, 500 and 1000.</summary>
	static truckSelection Screen(bool riders)
	{
		Add<AdsSDKManager>("Ads");
		truckSelection s = Add<truckSelection>("Selection");
		s.IsPlayerSelection = riders;
		s.trucks = Enumerable.Range(1, 3).Select(i => Make("Truck" + i)).ToArray();
		s.speedBar = Add<Image>("Speed");
		s.brakeBar = Add<Image>("Brake");
		s.AccelerationBar = Add<Image>("Acceleration");
		s.stabilityBar = Add<Image>("Stability");
		s.speed = new[] { 0.1f, 0.2f, 0.3f };
		s.brake = new[] { 0.4f, 0.5f, 0.6f };
		s.acceleration = new[] { 0.7f, 0.8f, 0.9f };
		s.stability = new[] { 0.15f, 0.25f, 0.35f };
		s.unlockbutton = Make("UnlockAll");
		s.CashText = Add<Text>("Cash");
		s.addedCashDialogue = Make("AddedCash");
		s.BuyDialogue = Make("BuyDialogue");
		s.BuyButton = Make("Buy");
		s.PlayButton = Make("Play");
		s.BuyCashDialogue = Make("GetCash", null, false);
		s.CostText = Add<Text>("Cost");
		s.cost = new[] { 0, 500, 1000 };
		s.lockStatus = new bool[3];
		Host.Frame();
		return s;
	}

	[Fact]
	public void BrowsingWrapsShowsOneEntryItsBarsAndItsLock()
	{
		Game.Start("BikeSelection");
		// Bike3 set to 1 marks the third entry, index 2, as owned, because the keys are one based.
		PlayerPrefs.SetInt("Bike3", 1);
		truckSelection s = Screen(false);
		Assert.Equal(new[] { true, false, false }, s.trucks.Select(t => t.activeSelf));
		Assert.True(s.PlayButton.activeSelf);

		// Left from index 0 wraps to index 2, so the bars take that entry's values 0.3, 0.6, 0.9
		// and 0.35, and Play shows because it is owned.
		s.LeftButtonClicked();
		Assert.Equal(new[] { false, false, true }, s.trucks.Select(t => t.activeSelf));
		Assert.Equal(new[] { 0.3f, 0.6f, 0.9f, 0.35f }, new[] { s.speedBar.fillAmount, s.brakeBar.fillAmount, s.AccelerationBar.fillAmount, s.stabilityBar.fillAmount });
		Assert.True(s.PlayButton.activeSelf);

		// Index 1 costs 500 and is not owned, so the cost reads "500$" and Buy replaces Play.
		s.LeftButtonClicked();
		Assert.Equal("500$", s.CostText.text);
		Assert.True(s.BuyButton.activeSelf);
		Assert.False(s.PlayButton.activeSelf);

		// Two Rights from index 1 go to 2 and then wrap to 0.
		s.RightButtonClicked();
		s.RightButtonClicked();
		Assert.Equal(0, s.selectedTruck);
		Assert.True(s.trucks[0].activeSelf);
	}

	[Fact]
	public void BuyingTakesTheCostOnlyWhenCashCoversIt()
	{
		Game.Start("BikeSelection");
		PlayerPrefs.SetInt("Cash", 400);
		truckSelection s = Screen(false);
		s.RightButtonClicked();
		// With 400 cash against a cost of 500, Buy only opens the get-cash dialogue; cash and
		// Bike2 stay unchanged.
		s.BuyButtonClicked();
		Assert.True(s.BuyCashDialogue.activeSelf);
		Assert.Equal(400, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("Bike2"));
		s.NoButtonClicked();
		Assert.False(s.BuyCashDialogue.activeSelf);

		PlayerPrefs.SetInt("Cash", 1500);
		// With 1500 cash, buying leaves 1500 - 500 = 1000, saves Bike2 as 1 and swaps Buy for
		// Play.
		s.BuyButtonClicked();
		Assert.Equal(1000, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("Bike2"));
		Assert.Equal("1000$", s.CashText.text);
		Assert.True(s.PlayButton.activeSelf);
		Assert.False(s.BuyButton.activeSelf);
	}

	static string SceneAfter(bool riders, Action<truckSelection> press)
	{
		Game.Start(riders ? "PlayerSelection" : "BikeSelection");
		press(Screen(riders));
		Host.Frame();
		return SceneManager.GetActiveScene().name;
	}

	[Fact]
	public void SelectSavesTheOneBasedChoiceAndTheButtonsLoadTheirScenes()
	{
		// Index 1 plus one is saved as currentBike 2, and the bike screen moves on to rider
		// selection.
		Assert.Equal("PlayerSelection", SceneAfter(false, s => { s.RightButtonClicked(); s.SelectButtonClicked(); }));
		Assert.Equal(2, GameConstant.currentBike);
		// On the rider screen Left wraps to index 2, which is saved as currentPlayer 3.
		Assert.Equal("Mode Selection Menu", SceneAfter(true, s => { s.LeftButtonClicked(); s.SelectButtonClicked(); }));
		Assert.Equal(3, GameConstant.currentPlayer);
		Assert.Equal("MainMenu", SceneAfter(false, s => s.Back()));
		Assert.Equal("MainMenu", SceneAfter(true, s => Host.PressKey(KeyCode.Escape)));
		Assert.Equal("BikeSelection", SceneAfter(true, s => s.Back2()));
	}

	[Fact]
	public void StoreRewardsOnlyWatchedVideosAndPaidPurchases()
	{
		Game.Start("BikeSelection");
		truckSelection s = Screen(false);
		// With no preset answers, the video, cash and unlock calls grant nothing: cash stays 0 and
		// the unlock button stays visible.
		s.WatchVideoClicked();
		s.AddCash(1000);
		s.UnlockAllbutton();
		Assert.Equal(0, PlayerPrefs.GetInt("Cash"));
		Assert.True(s.unlockbutton.activeSelf);

		AdsSDKManager.nextVideoAnswer = VideoResult.success;
		s.WatchVideoClicked();
		// A successful video adds 200 cash.
		Assert.Equal("200$", s.CashText.text);
		foreach (int pack in new[] { 1000, 2000, 3000, 5000 })
		{
			int before = PlayerPrefs.GetInt("Cash");
			AdsSDKManager.nextPurchaseAnswer = IAPResult.success;
			// Each paid pack must add exactly its face amount.
			s.AddCash(pack);
			Assert.Equal(before + pack, PlayerPrefs.GetInt("Cash"));
		}

		AdsSDKManager.nextPurchaseAnswer = IAPResult.success;
		s.UnlockAllbutton();
		Assert.False(s.unlockbutton.activeSelf);
		// After unlocking all, the unowned 500 entry shows Play instead of Buy.
		s.RightButtonClicked();
		Assert.True(s.PlayButton.activeSelf);

		// Destroying the screen and waiting a frame before rebuilding checks that the unlock was
		// saved; Left then wraps to index 2 with Play shown.
		UnityEngine.Object.Destroy(s.gameObject);
		Host.Frame();
		s = Screen(false);
		Assert.False(s.unlockbutton.activeSelf);
		s.LeftButtonClicked();
		Assert.True(s.PlayButton.activeSelf);
	}

	[Fact]
	public void TheChosenBikeIsColouredShownAndTurnsItsWheels()
	{
		Game.Start("GamePlayForest");
		// Bike 3 should pick the third colour and show only the third bike's frame.
		GameConstant.currentBike = 3;
		BicycleSelection colour = Add<BicycleSelection>("Bicycle");
		colour.bicycleBody = new Material();
		colour.colors = new[] { new Color(1f, 0f, 0f), new Color(0f, 1f, 0f), new Color(0f, 0f, 1f) };
		CycleWheelMovement wheels = Add<CycleWheelMovement>("Wheels");
		wheels.bikes = Enumerable.Range(1, 3).Select(i => Make("Bike" + i)).ToArray();
		foreach (GameObject bike in wheels.bikes)
			foreach (string part in new[] { "frame", "steer", "cycleHandle" })
				Add<MeshRenderer>(part, bike.transform);
		wheels.WheelFront = Make("WheelFront");
		wheels.WheelBack = Make("WheelBack");
		wheels.cycleWheelFront = Make("cycleWheelFront");
		wheels.cycleWheelBack = Make("cycleWheelBack");
		wheels.WheelFront.transform.eulerAngles = new Vector3(30f, 0f, 0f);
		Host.Frame();

		Assert.Equal(colour.colors[2], colour.bicycleBody.color);
		bool Shown(int bike, int part) => wheels.bikes[bike].transform.GetChild(part).GetComponent<MeshRenderer>().enabled;
		Assert.Equal(new[] { false, false, true }, new[] { Shown(0, 0), Shown(1, 0), Shown(2, 0) });
		// The first bike's steer stays enabled, while the third bike's handle is expected to be
		// off.
		Assert.True(Shown(0, 1));
		Assert.False(Shown(2, 2));
		// The cycle's front wheel is expected to copy WheelFront's 30 degree x rotation.
		Assert.Equal(30f, wheels.cycleWheelFront.transform.eulerAngles.x, 3);
	}
}
