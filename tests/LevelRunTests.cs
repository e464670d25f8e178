using System.Linq;
using BeeAdsSDK;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class LevelRunTests
{
	[Theory]
	[InlineData("GamePlayForest", "forestLevelNumber", false, 2)]
	[InlineData("Train_Mode", "TrainLevelNumber", false, 2)]
	[InlineData("HeliCopterMode", "HelicopterLevelNumber", false, 2)]
	[InlineData("Train_Mode", "TrainLevelNumber", true, 1)]
	public void StartPicksTheModesLevelAndPutsTheRiderAtItsStart(string scene, string key, bool testing, int level)
	{
		Game.Start(scene);
		ForestLevel f = new ForestLevel();
		GameObject start2 = Make("StartPoint2");
		start2.transform.position = new Vector3(5f, 0f, -7f);
		start2.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		f.gamePlay.Levels = new[] { f.gamePlay.Levels[0], Make("Level2") };
		f.gamePlay.startPoints = new[] { f.gamePlay.startPoints[0], start2 };
		f.gamePlay.levelTimings = new[] { 300f, 120f };
		f.gamePlay.isTestingModeOn = testing;
		f.gamePlay.levelNumber = 1;
		GameObject rider = Make("Rider2", f.players.transform, false);
		f.levelHandler.Arrows = new[] { f.levelHandler.Arrows[0], Make("Arrow2") };
		GameConstant.currentPlayer = 2;
		PlayerPrefs.SetInt(key, 2);
		Host.Frame();

		Assert.Equal(new[] { level == 1, level == 2 }, f.gamePlay.Levels.Select(l => l.activeSelf));
		Assert.True(rider.activeSelf);
		Assert.Equal(level == 2 ? 5f : 0f, rider.transform.position.x);
		Assert.Equal(level == 2 ? 90f : 0f, rider.transform.eulerAngles.y, 3);
		Assert.Equal(level == 2 ? 120f : 300f, f.gamePlay.currentLevelTime);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(f.objective.activeSelf);
	}

	[Fact]
	public void FreeModeTurnsEveryLevelOffAndHidesTheTimer()
	{
		Game.Start("GamePlayForest");
		GameConstant.IsFreeMode = true;
		ForestLevel f = new ForestLevel();
		Host.Frame();
		Assert.False(f.gamePlay.Levels[0].activeSelf);
		Assert.False(f.timer.transform.parent.gameObject.activeSelf);
	}

	[Fact]
	public void CountdownRunsOnceASecondFailsAtZeroAndAWatchedVideoGivesThirtySeconds()
	{
		ForestLevel f = Forest();
		Add<AdsSDKManager>("Ads");
		f.gamePlay.okButtonClicked();
		Host.Frame();
		Assert.Equal("05:00", f.timer.text);
		Host.Run(1.5f);
		Assert.Equal("04:59", f.timer.text);
		f.gamePlay.okButtonClicked();
		Host.Run(0.9f);
		Assert.Equal("04:58", f.timer.text);

		f.gamePlay.currentLevelTime = 1f;
		Host.Run(2f);
		Assert.True(f.levelFail.activeSelf);
		Assert.True(f.watchVideo.activeSelf);
		Assert.Equal(0f, Time.timeScale);

		f.gamePlay.WatchVideoToHavetime();
		Assert.True(f.levelFail.activeSelf);
		AdsSDKManager.nextVideoAnswer = VideoResult.success;
		f.gamePlay.WatchVideoToHavetime();
		Assert.False(f.levelFail.activeSelf);
		Host.Frame();
		Assert.Equal("00:30", f.timer.text);
		Host.Run(1.5f);
		Assert.Equal("00:29", f.timer.text);
	}

	[Fact]
	public void PauseHidesTheChopperAndEveryButtonLoadsItsSceneWithTimeRunning()
	{
		ForestLevel f = Forest("HeliCopterMode");
		f.gamePlay.Chopper = Make("Chopper");
		f.gamePlay.okButtonClicked();
		f.gamePlay.puaseButtonClicked();
		Assert.True(f.pause.activeSelf);
		Assert.False(f.gamePlay.Chopper.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		f.gamePlay.ResumeButtonClicked();
		Assert.False(f.pause.activeSelf);
		Assert.True(f.gamePlay.Chopper.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		f.gamePlay.GameFail();
		Assert.False(f.gamePlay.Chopper.activeSelf);
		AdsSDKManager.nextVideoAnswer = VideoResult.success;
		Add<AdsSDKManager>("Ads");
		f.gamePlay.WatchVideoToHavetime();
		Assert.True(f.gamePlay.Chopper.activeSelf);

		foreach (var (button, scene) in new[] { ("restart", "GamePlayForest"), ("TrainModerestart", "Train_Mode"),
			("HeliCopterModerestart", "HeliCopterMode"), ("levels", "LevelSelection"), ("PlayerSelectionMenu", "PlayerSelection"),
			("TrainModelevels", "TrainModeLevelSelection"), ("HeliCopterModelevels", "HelicopterModeLevelSelection"),
			("Home", "MainMenu"), ("Next", "LevelSelection"), ("TrainModeNext", "TrainModeLevelSelection"),
			("HelicopterModeNext", "HelicopterModeLevelSelection") })
		{
			f = Forest();
			typeof(gamePlay).GetMethod(button).Invoke(f.gamePlay, null);
			Host.Frame();
			Assert.Equal(scene, SceneManager.GetActiveScene().name);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Theory]
	[InlineData("GamePlayForest", "forestLevelNumber", "ForestLevelUnlocked")]
	[InlineData("Train_Mode", "TrainLevelNumber", "TrainLevelUnlocked")]
	[InlineData("HeliCopterMode", "HelicopterLevelNumber", "HelicopterLevelUnlocked")]
	public void CompletionUnlocksTheModesNextLevelWithoutLoweringIt(string scene, string number, string unlocked)
	{
		ForestLevel f = Forest(scene);
		f.gamePlay.Chopper = Make("Chopper");
		PlayerPrefs.SetInt(unlocked, 5);
		PlayerPrefs.SetInt(number, 5);
		f.gamePlay.showGameOver();
		Assert.False(f.controls.activeSelf);
		Assert.True(f.levelComplete.activeSelf);
		Assert.Equal(6, PlayerPrefs.GetInt(unlocked));
		PlayerPrefs.SetInt(number, 2);
		f.gamePlay.showGameOver();
		Assert.Equal(6, PlayerPrefs.GetInt(unlocked));
		Assert.Equal(2, PlayerPrefs.GetInt("RateCountGP"));
	}

	[Fact]
	public void HelicopterCourseStartsEachChopperOnTimeAtItsStartPointAndPaysPerCheckpoint()
	{
		Game.Start("HeliCopterMode");
		ForestLevel f = new ForestLevel();
		f.levelHandler.enabled = false;
		LevelHandlerPlaneMode plane = f.levelHandler.gameObject.AddComponent<LevelHandlerPlaneMode>();
		plane.allCheckPoints = f.levelHandler.allCheckPoints;
		plane.Arrows = f.levelHandler.Arrows;
		plane.LevelFail = f.levelFail;
		plane.CashText = f.cash;
		plane.plane_start_point = new[] { 2, 0 };
		GameObject chopper = f.gamePlay.Chopper = Make("Chopper");
		chopper.tag = "Helicopter";
		for (int i = 0; i < 2; i++)
		{
			GameObject child = Make("Chopper" + i, chopper.transform, false);
			child.AddComponent<HeliGunScript>().activationtime = i + 1;
			child.AddComponent<splineMove>().waypoints = Enumerable.Range(0, 3)
				.Select(w => { Transform t = Make("Waypoint").transform; t.position = new Vector3(100f * w, 50f, 0f); return t; }).ToArray();
		}
		Host.Frame();
		Assert.Equal(2, f.gamePlay.level_paths);

		f.gamePlay.okButtonClicked();
		Host.Run(1.1f);
		Assert.Equal(new[] { true, false }, new[] { chopper.transform.GetChild(0).gameObject.activeSelf, chopper.transform.GetChild(1).gameObject.activeSelf });
		Host.Frame();
		Assert.Equal(200f, chopper.transform.GetChild(0).position.x);
		Host.Run(2f);
		Assert.True(chopper.transform.GetChild(1).gameObject.activeSelf);

		f.Ride(7f);
		Assert.Equal("300$ cash added", f.cash.text);
		Assert.True(f.levelComplete.activeSelf);
		Assert.Equal(2, PlayerPrefs.GetInt("HelicopterLevelUnlocked"));
	}

	[Fact]
	public void ABulletOnAStoneFailsTheLevelAndStonesFlagTheirZBands()
	{
		Game.Start("HeliCopterMode");
		GameObject enemy = Make("Enemy");
		enemy.tag = "Enemy";
		enemy.AddComponent<AudioSource>();
		Add<levelfailchopper>("LevelFailChopper");
		HelicopterModeStones stone = Add<HelicopterModeStones>("Stone");
		stone.gameObject.AddComponent<BoxCollider>();
		stone.Levelfail = Make("LevelFail", null, false);
		stone.transform.position = new Vector3(0f, 0f, 1000f);
		Host.Frame();
		Assert.False(enemy.GetComponent<AudioSource>().enabled);
		Assert.True(stone.Vehicles_State);

		GameObject bullet = Make("Bullet");
		bullet.tag = "Bullet";
		bullet.AddComponent<BoxCollider>();
		bullet.transform.position = stone.transform.position;
		Host.Run(0.2f);
		Assert.False(stone.Levelfail.activeSelf);
		Host.Run(0.2f);
		Assert.True(stone.Levelfail.activeSelf);
		Assert.Equal(0f, Time.timeScale);

		stone.transform.position = new Vector3(0f, 0f, -1600f);
		Host.Frame();
		Assert.False(stone.Vehicles_State);
	}
}
