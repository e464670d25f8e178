using UnityEngine;

public static class GameConstant
{


	public static string sceneToLoad = "GamePlayForest";

	public static bool isTruckButtonClicked = false;
	public static int totalPoliceMen = 0; // total policemen collected through the round
	public static int policeCountOnPoint = 0; // policemen collected through tutorial or by hitting checkpoints

	public static float PlayerHitPower = 25;



	public static bool IsFreeMode = false;
	/// <summary>
	/// Indexed by currentLevel - 1, one entry per level.
	/// </summary>
	public static int[] numberOfKills = { 2, 2, 3, 4, 5, 6 };
	public static int totalKills = 0;
	public static int currentLevel = 1;
	public static int currentPlayer = 1;
	/// <summary>
	/// 1-based, as truckSelection saves it and BicycleSelection and CycleWheelMovement read it.
	/// </summary>
	public static int currentBike = 1;



	public static string removeAds = "removeads";
	public static string unlockstuntmode = "unlockstuntmode";
	public static string unlocktrainmode = "unlocktrainmode";
	public static string unlockchoppermode = "unlockchoppermode";
	public static string unlockallcycles = "unlockallcycles";
	public static string buycoinspack1 = "buycoinspack1";
	public static string buycoinspack2 = "buycoinspack2";
	public static string buycoinspack3 = "buycoinspack3";
	public static string buycoinspack4 = "buycoinspack4";


}
