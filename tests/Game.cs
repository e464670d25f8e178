using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Shared by the tests: a fresh start of the game in the named scene.</summary>
public static class Game
{
	public static void Start(string scene = "")
	{
		Host.Reset(scene);
		GameConstant.IsFreeMode = false;
		GameConstant.currentPlayer = 1;
		GameConstant.currentBike = 1;
		GameConstant.currentLevel = 1;
		GameConstant.sceneToLoad = "GamePlayForest";
		GameConstant.totalPoliceMen = 0;
		GameConstant.policeCountOnPoint = 0;
		GameConstant.totalKills = 0;
	}

	/// <summary>A fresh start in the scene, with the forest level built and its first frame run.</summary>
	public static ForestLevel Forest(string scene = "GamePlayForest")
	{
		Start(scene);
		ForestLevel f = new ForestLevel();
		Host.Frame();
		return f;
	}

	public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new() =>
		Make(name, parent, active).AddComponent<T>();

	public static GameObject Make(string name, Transform parent = null, bool active = true) => ForestLevel.Make(name, parent, active);
}
