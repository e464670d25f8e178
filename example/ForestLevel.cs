using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds one forest level of the GamePlayForest scene in code, as the Unity scene holds it (scenes
/// are not written): gamePlay with its panels and timer text, a Players object whose child is the
/// bicycle, LevelHandler with its checkpoints and arrow, the checkpoint sound and a SoundManager.
/// </summary>
public class ForestLevel
{
    public gamePlay gamePlay;
    public LevelHandler levelHandler;
    public GameObject players, bicycle, objective, pause, levelFail, levelComplete, controls, watchVideo;
    public Text timer, cash, failText;

    public ForestLevel(int checkpoints = 3)
    {
        MakeSoundManager();
        Make("Checkpoint Sound").AddComponent<AudioSource>();

        players = Make("Players");
        bicycle = Make("bicycle", players.transform);
        bicycle.tag = "bicycle";
        bicycle.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 2f);

        GameObject level = Make("LevelHandler");
        levelHandler = level.AddComponent<LevelHandler>();
        levelHandler.allCheckPoints = level;
        levelHandler.Arrows = new[] { Make("Arrow") };
        for (int i = 0; i < checkpoints; i++)
        {
            GameObject point = Make("CheckPoint " + (i + 1), level.transform, i == 0);
            point.transform.position = new Vector3(0f, 0f, -20f * (i + 1));
            point.AddComponent<CheckPoint>();
            BoxCollider box = point.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = new Vector3(10f, 10f, 1f);
        }

        GameObject ui = Make("Canvas");
        gamePlay = ui.AddComponent<gamePlay>();
        gamePlay.Levels = new[] { level };
        gamePlay.startPoints = new[] { Make("StartPoint") };
        gamePlay.levelTimings = new[] { 300f };
        gamePlay.Players = players;
        gamePlay.PuaseDailogue = pause = Make("PauseDialogue", ui.transform, false);
        gamePlay.GamePlayControlsRobot = controls = Make("Controls", ui.transform);
        gamePlay.Levelfail = levelFail = Make("LevelFail", ui.transform, false);
        gamePlay.LevelComplete = levelComplete = Make("LevelComplete", ui.transform, false);
        gamePlay.objectiveDialogue = objective = Make("Objective", ui.transform, false);
        gamePlay.watchVideo = watchVideo = Make("WatchVideo", levelFail.transform);
        gamePlay.timeBarText = timer = Make("TimeText", Make("TimeBar", ui.transform).transform).AddComponent<Text>();
        gamePlay.objectiveText = Make("ObjectiveText", objective.transform).AddComponent<Text>();
        gamePlay.LevelFailText = failText = Make("FailText", levelFail.transform).AddComponent<Text>();
        levelHandler.LevelFail = levelFail;
        levelHandler.cashText = cash = Make("CashText", levelComplete.transform).AddComponent<Text>();
    }

    /// <summary>Rides the bicycle toward -z at 10 units a second, frame by frame, for that many seconds.</summary>
    public void Ride(float seconds)
    {
        for (float t = 0f; t < seconds - 0.0001f; t += 0.02f)
        {
            Host.Frame(0.02f);
            bicycle.transform.position = bicycle.transform.position - new Vector3(0f, 0f, 10f * Time.deltaTime);
        }
    }

    /// <summary>The scene's SoundManager, with one AudioSource for each of its sounds.</summary>
    public static SoundManager MakeSoundManager()
    {
        SoundManager sounds = Make("SoundManager").AddComponent<SoundManager>();
        sounds.sounds = Enum.GetNames(typeof(SoundManager.NameOfSounds)).Select(n => Make(n + " Sound").AddComponent<AudioSource>()).ToArray();
        return sounds;
    }

    /// <summary>A new object, at the place of its parent if one is given.</summary>
    public static GameObject Make(string name, Transform parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.SetActive(active);
        return go;
    }
}
