/*
 * Tests drive the train and helicopter level selection screens through a shared builder that wires
 * level covers, selection highlights, panels and a mode string, then runs one frame. The first
 * theory checks three things: the saved unlock count hides covers, a level click is saved, and a
 * successful unlock purchase opens all levels and lasts across a rebuilt screen. SceneAfter resets
 * into the level selection scene, picks level one, applies one press and runs a frame, returning
 * the scene that press loaded.
 */
using System;
using System.Linq;
using BeeAdsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

public class LevelSelectionTests
{
	/// <summary>The train or helicopter level selection screen with five level buttons.</summary>
	static dynamic Screen(bool train)
	{
		Add<AdsSDKManager>("Ads");
		// dynamic lets the same field assignments and calls below apply to either script type.
		dynamic s = train ? Add<TrainlevelSelectionScript>("Levels") : Add<HelicopterlevelSelectionScript>("Levels");
		s.forestLevels = Enumerable.Range(1, 5).Select(i => Make("Cover" + i)).ToArray();
		s.forestSelectedLevel = Enumerable.Range(1, 5).Select(i => Make("Selected" + i)).ToArray();
		s.forestLevel = Make("LevelPanel");
		s.Loading = Make("Loading");
		s.unlockbutton = Make("Unlock");
		s.GameMode = train ? "Train_Mode" : "HeliCopterMode";
		// Running a frame lets the screen initialise before any assertion reads its objects.
		Host.Frame();
		return s;
	}

	static bool[] Shown(GameObject[] objects) => objects.Select(o => o.activeSelf).ToArray();

	[Theory]
	[InlineData(true, "TrainLevel")]
	[InlineData(false, "HelicopterLevel")]
	public void StartShowsTheUnlockedLevelsAndTheScreensOwnPurchaseUnlocksAll(bool train, string key)
	{
		Game.Start();
		SoundManager sounds = ForestLevel.MakeSoundManager();
		// With 3 saved as unlocked, the expected covers are [false, false, false, true, true]: the
		// first three hidden, the last two still covering.
		PlayerPrefs.SetInt(key + "Unlocked", 3);
		dynamic s = Screen(train);
		Assert.Equal(new[] { false, false, false, true, true }, Shown(s.forestLevels));
		Assert.True(s.unlockbutton.activeSelf);
		Assert.True(s.forestLevel.activeSelf);
		Assert.True(sounds.sounds[(int)SoundManager.NameOfSounds.MainMenu].isPlaying);

		// Level numbers are one based: clicking 2 saves 2 but lights highlight index 1.
		s.forestLevelClicked(2);
		Assert.Equal(2, PlayerPrefs.GetInt(key + "Number"));
		Assert.Equal(new[] { false, true, false, false, false }, Shown(s.forestSelectedLevel));
		Assert.Equal(s.GameMode, GameConstant.sceneToLoad);

		s.UnlockButtonClicked();
		AdsSDKManager.nextPurchaseAnswer = IAPResult.success;
		// A purchase the screen did not start leaves cover 3 showing; only the screen's own click
		// with a preset success unlocks everything.
		UnityEngine.Object.FindObjectOfType<AdsSDKManager>().BuyInApp(GameConstant.unlockallcycles);
		Assert.True(s.forestLevels[3].activeSelf);
		AdsSDKManager.nextPurchaseAnswer = IAPResult.success;
		s.UnlockButtonClicked();
		Assert.DoesNotContain(true, Shown(s.forestLevels));
		Assert.False(s.unlockbutton.activeSelf);

		// A fresh screen shows that the unlock was stored, not just applied to the old objects.
		s = Screen(train);
		Assert.DoesNotContain(true, Shown(s.forestLevels));
		Assert.False(s.unlockbutton.activeSelf);
	}

	static string SceneAfter(bool train, Action<dynamic> press)
	{
		Game.Start("LevelSelection");
		dynamic s = Screen(train);
		s.forestLevelClicked(1);
		press(s);
		Host.Frame();
		return SceneManager.GetActiveScene().name;
	}

	[Theory]
	[InlineData(true, "Train_Mode", "Train_Mode")]
	[InlineData(false, "HeliCopterMode", "GamePlayForest")]
	public void TheButtonsLoadTheirScenes(bool train, string level, string freeMode)
	{
		// Loading must show at once, before the frame that loads the level.
		Assert.Equal(level, SceneAfter(train, s => { s.playuttonlicked(); Assert.True(s.Loading.activeSelf); }));
		Assert.False(GameConstant.IsFreeMode);
		// Free mode stays in Train_Mode for trains but goes to GamePlayForest for helicopters.
		Assert.Equal(freeMode, SceneAfter(train, s => s.FreeMode()));
		Assert.True(GameConstant.IsFreeMode);
		Assert.Equal("MainMenu", SceneAfter(train, s => s.Home()));
		Assert.Equal("MainMenu", SceneAfter(train, s => Host.PressKey(KeyCode.Escape)));
		Assert.Equal("Mode Selection Menu", SceneAfter(train, s => s.GAmeMode()));
	}
}
