using UnityEngine;
using Xunit;
using static Game;

public class CheckpointCourseTests
{
	[Fact]
	public void RidingThroughEveryCheckpointPaysStopsTimeAndCompletesTheLevel()
	{
		ForestLevel forest = Forest();
		PlayerPrefs.SetInt("Cash", 50);
		forest.gamePlay.okButtonClicked();
		forest.Ride(5f);
		Assert.Equal(2, forest.levelHandler.currentPoint);
		Assert.False(forest.levelComplete.activeSelf);

		forest.Ride(2f);
		Assert.True(forest.levelComplete.activeSelf);
		Assert.Equal("300$ cash added", forest.cash.text);
		Assert.Equal(350, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(2, PlayerPrefs.GetInt("ForestLevelUnlocked"));
		string shown = forest.timer.text;
		Host.Run(3f);
		Assert.Equal(shown, forest.timer.text);
	}

	[Fact]
	public void ACheckpointMoreThan15AboveTheBicycleIsRemoved()
	{
		ForestLevel forest = Forest();
		GameObject first = forest.levelHandler.allCheckPoints.transform.GetChild(0).gameObject;
		forest.bicycle.transform.position = new Vector3(30f, 0f, -34.9f);
		Host.Frame();
		Assert.True(first != null);

		forest.bicycle.transform.position = new Vector3(30f, 0f, -35.1f);
		Host.Frame();
		Assert.True(first == null);
	}
}
