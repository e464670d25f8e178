// Does Unity's part for one forest level: builds the GamePlayForest scene, presses the objective's
// OK, rides the bicycle through the three checkpoints frame by frame toward -z, and prints what a
// player would see.
using System;
using UnityEngine;

Host.Reset("GamePlayForest");
ForestLevel forest = new ForestLevel();
Host.Frame();
Console.WriteLine("Objective shown: " + forest.objective.activeSelf);
forest.gamePlay.okButtonClicked();
Console.WriteLine("OK pressed");

string timer = null;
int passed = 0;
for (int frame = 0; frame < 1000 && !forest.levelComplete.activeSelf; frame++)
{
    forest.Ride(0.02f);
    if (forest.timer.text != timer)
        Console.WriteLine("Timer: " + (timer = forest.timer.text));
    if (forest.levelHandler.currentPoint != passed)
        Console.WriteLine("Checkpoint " + (passed = forest.levelHandler.currentPoint) + " passed");
}

Console.WriteLine(forest.cash.text);
Console.WriteLine("Level complete panel shown: " + forest.levelComplete.activeSelf);
Console.WriteLine("ForestLevelUnlocked now " + PlayerPrefs.GetInt("ForestLevelUnlocked", 1));
