/*
 * Runs the gameplay scene: Awake freezes time, picks the current level from a PlayerPrefs key
 * chosen by the active scene name, and either places the selected player at that level's start
 * point with its time limit or enters free mode. Play begins when okButtonClicked restores time
 * and starts a once-per-second countdown through timeChekker. Level handlers' completion events, a
 * ball collision event and ad results feed back in to end the level, fail it, or grant extra time.
 * Navigation buttons reset timeScale to 1 before loading another scene.
 */
using BeeAdsSDK;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class gamePlay : MonoBehaviour {
    public GameObject[] startPoints;
    public GameObject[] Levels;
    public GameObject Players;
    /// <summary>
    /// Seconds allowed per level, indexed by level number minus one.
    /// </summary>
    public float[] levelTimings;
    public GameObject PuaseDailogue;
    public GameObject GamePlayControlsRobot;
    public GameObject Levelfail;
    public GameObject LevelComplete;
    public GameObject objectiveDialogue;
    public GameObject watchVideo;
    public int selectedTruckNumber = 1;
    public int levelNumber = 2;
    public Text timeBarText;
    public Text objectiveText;
    public Text LevelFailText;
    private int currentLevel;
    public float currentLevelTime = 300f;
    public bool isTestingModeOn;
    /// <summary>
    /// Static, so it is reset in Awake; it keeps okButtonClicked from starting a second repeating
    /// countdown.
    /// </summary>
    public static bool isTimeStarted;

    //for helicopter mode
    public GameObject Chopper;
    /// <summary>
    /// Written by LevelHandlerPlaneMode.Start; bounds how many Chopper children helicopterwait
    /// activates.
    /// </summary>
    public int level_paths;
    //for helicopter mode
    
    Transform robot;

    public GameObject TrainModeWarning;
    public GameObject HelicopterModeWarning;
    /// <summary>
    /// All four subscriptions are undone in OnDisable, so handlers from an unloaded scene are not
    /// left on the static events.
    /// </summary>
    private void OnEnable() {
        AdsSDKManager.RewardedVideo += WatchVideoSuccess;
        LevelHandler.OnTaskComplete += showGameOver;
        BallCollision.OnBallCollisionEnter += GameFail;
        LevelHandlerPlaneMode.OnTaskComplete += showGameOver;

    }

    private void OnDisable() {
        AdsSDKManager.RewardedVideo -= WatchVideoSuccess;
        LevelHandler.OnTaskComplete -= showGameOver;
        BallCollision.OnBallCollisionEnter -= GameFail;
        LevelHandlerPlaneMode.OnTaskComplete -= showGameOver;

    }
    void Awake () {
        isTimeStarted = false;

        // Time stays frozen behind the objective dialogue until okButtonClicked sets it back to 1.
        Time.timeScale = 0f;

        selectedTruckNumber = PlayerPrefs.GetInt("SelectedTruck", 1);
        // Each mode scene reads its own PlayerPrefs key, defaulting to level 1; isTestingModeOn
        // then overrides with levelNumber.
        if (SceneManager.GetActiveScene().name == "GamePlayForest") {
            currentLevel = PlayerPrefs.GetInt("forestLevelNumber", 1);
        }
        if (SceneManager.GetActiveScene().name == "Train_Mode") {
            currentLevel = PlayerPrefs.GetInt("TrainLevelNumber", 1) ;
        }
        if (SceneManager.GetActiveScene().name == "HeliCopterMode") {
            currentLevel = PlayerPrefs.GetInt("HelicopterLevelNumber", 1) ;
        }
        if (isTestingModeOn) {
            currentLevel = levelNumber;
        }
        GameConstant.currentLevel = currentLevel;
        objectiveDialogue.SetActive(true);
        Debug.Log ("current level number " + currentLevel);
        // Free mode sets a practically endless timer, hides every level object and the time bar's
        // parent, and does not reposition a player.
        if (GameConstant.IsFreeMode) {
            currentLevelTime = 10000000f;
            for (int i = 0; i < Levels.Length; i++) {
                Levels[i].SetActive(false);
            }
            //simply deactive the time bar
            timeBarText.gameObject.transform.parent.gameObject.SetActive(false);
        } else {
            // Levels are 1-based: currentLevel 2 uses levelTimings[1], startPoints[1] and
            // Levels[1], and only that level object stays active.
            robot = Players.transform.GetChild(GameConstant.currentPlayer - 1);
            currentLevelTime = levelTimings[currentLevel - 1];
            robot.position = startPoints[currentLevel - 1].transform.position;
            robot.eulerAngles = startPoints[currentLevel - 1].transform.eulerAngles;
            robot.gameObject.SetActive(true);
            for (int i = 0; i < Levels.Length; i++) {
                if (i == currentLevel - 1) {
                    Levels[i].SetActive(true);
                } else {
                    Levels[i].SetActive(false);
                }

            }
        }

        watchVideo.SetActive(false);       
        GamePlayControlsRobot.SetActive(true);
    }

    void Start () {
        SoundManager.PlaySound(SoundManager.NameOfSounds.GamePlay);
    }



    /// <summary>
    /// Pausing zeroes timeScale, which also halts the timeChekker invoke; in the helicopter scene
    /// the Chopper is hidden until ResumeButtonClicked shows it again.
    /// </summary>
    public void puaseButtonClicked () {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        PuaseDailogue.SetActive(true);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        Time.timeScale = 0;

        if (SceneManager.GetActiveScene().name == "HeliCopterMode") {
            Chopper.SetActive(false);
        }
    }



    /// <summary>
    /// Called once per second by InvokeRepeating. The post-decrement shows the current value before
    /// lowering it: 90 displays 01:30 and leaves 89. At zero it shows 00:00, offers the rewarded
    /// video and fails the level, which cancels this invoke.
    /// </summary>
    public void timeChekker () {
        if (currentLevelTime <= 0) {
            timeBarText.text = FormatSeconds(0 / 60f);
            watchVideo.SetActive(true);
            GameFail();
        } else {
            timeBarText.text = FormatSeconds(currentLevelTime--);
        }
    }

    /// <summary>
    /// Also raised by BallCollision.OnBallCollisionEnter; fails the level by stopping the
    /// countdown, showing the fail panel, requesting an ad and freezing time.
    /// </summary>
    public void GameFail () {
        SoundManager.PlaySound(SoundManager.NameOfSounds.LevelFail);
        if (SceneManager.GetActiveScene().name == "HeliCopterMode") {
            Chopper.SetActive(false);
        } 
        CancelInvoke("timeChekker");
        Levelfail.SetActive(true);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        Time.timeScale = 0f;
    }

    /// <summary>
    /// A successful rewarded video reopens the failed level with 30 seconds; cancelling before
    /// InvokeRepeating keeps only one countdown running.
    /// </summary>
    void WatchVideoSuccess (VideoResult vr) {
        if (VideoResult.success.Equals(vr)) {
            CancelInvoke("timeChekker");
            Levelfail.SetActive(false);
            Time.timeScale = 1f;
            currentLevelTime = 30f;
            InvokeRepeating("timeChekker", 0f, 1f);
            watchVideo.SetActive(false);
            if (SceneManager.GetActiveScene().name == "HeliCopterMode") {
                Chopper.SetActive(true);
            }
        }
    }

    public void ResumeButtonClicked () {
        Time.timeScale = 1f;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        PuaseDailogue.SetActive(false);

        if (SceneManager.GetActiveScene().name == "HeliCopterMode") {
            Chopper.SetActive(true);
        }

    }

    /// <summary>
    /// Reloads GameConstant.sceneToLoad as set by a selection screen; the mode-specific restarts
    /// below load fixed scene names.
    /// </summary>
    public void restart () {
        Time.timeScale = 1f;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene(GameConstant.sceneToLoad);
    }
    public void TrainModerestart () {
        Time.timeScale = 1f;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("Train_Mode");
    }
    public void HeliCopterModerestart () {
        Time.timeScale = 1f;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("HeliCopterMode");
    }
    /// <summary>
    /// Time.timeScale survives a scene load, so every exit sets it back to 1 first.
    /// </summary>
    public void levels () {   
        Time.timeScale = 1f;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        SceneManager.LoadScene("LevelSelection");
    }

    public void PlayerSelectionMenu () {
        Time.timeScale = 1f;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        SceneManager.LoadScene("PlayerSelection");
    }
    public void TrainModelevels () {
        Time.timeScale = 1f;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        SceneManager.LoadScene("TrainModeLevelSelection");
    }
    public void HeliCopterModelevels () {
        Time.timeScale = 1f;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        SceneManager.LoadScene("HelicopterModeLevelSelection");
    }
    public void Home () {
        Time.timeScale = 1f;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// The Next buttons return to a selection screen rather than loading the next level directly;
    /// the unlock was already stored by showGameOver.
    /// </summary>
    public void Next () {
        Time.timeScale = 1;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("LevelSelection");

    }
    public void TrainModeNext () {
        Time.timeScale = 1;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("TrainModeLevelSelection");

    }
    public void HelicopterModeNext () {
        Time.timeScale = 1;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("HelicopterModeLevelSelection");

    }

    /// <summary>
    /// Splits seconds into whole minutes and seconds, truncating fractions: 125.4 gives d = 12540,
    /// 2 minutes and (12540 % 6000) / 100 = 5 seconds, so 02:05.
    /// </summary>
    string FormatSeconds (float elapsed) {
        int d = (int)(elapsed * 100.0f);

        int iMinutes = d / (60 * 100);

        int iSeconds = (d % (60 * 100)) / 100;

        return string.Format("{0:00}:{1:00}", iMinutes, iSeconds);

    }

    /// <summary>
    /// Each child's HeliGunScript.activationtime is its delay, and the waits run one after another,
    /// so they add up: times of 2 and 3 enable the first child at 2 seconds and the second at 5.
    /// They use scaled time and stall while paused.
    /// </summary>
    IEnumerator helicopterwait () {

        for (int i = 0; i < level_paths; i++) {
            print(level_paths);
            yield return new WaitForSeconds(Chopper.transform.GetChild(i).GetComponent<HeliGunScript>().activationtime);
            Chopper.transform.GetChild(i).gameObject.SetActive(true);
            
        }
        
    }
    /// <summary>
    /// Unfreezes the game and dismisses the objective; the helicopter paths start only in the
    /// HeliCopterMode scene.
    /// </summary>
    public void okButtonClicked () {
        Time.timeScale = 1;

        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (SceneManager.GetActiveScene().name== "HeliCopterMode") {
            StartCoroutine(helicopterwait());
                }

        objectiveDialogue.SetActive(false);
        if (!isTimeStarted) {
            isTimeStarted = true;
            InvokeRepeating("timeChekker",0f,1f);
        }
    }
    /// <summary>
    /// The outcome arrives later through AdsSDKManager.RewardedVideo into WatchVideoSuccess.
    /// </summary>
    public void WatchVideoToHavetime () {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().showRewardVideo();
    }

    /// <summary>
    /// Raised by either level handler's OnTaskComplete; it stops the countdown and unlocks the
    /// next level of the current scene's mode.
    /// </summary>
    public void showGameOver () {
        // The raising level handler sets timeScale to 0 right after this returns, so the
        // completion screen appears over frozen play.
        if (SceneManager.GetActiveScene().name == "HeliCopterMode") {
            Chopper.SetActive(false);
        }
        SoundManager.PlaySound(SoundManager.NameOfSounds.LevelComplete);
        CancelInvoke("timeChekker");
        GamePlayControlsRobot.SetActive(false);
        LevelComplete.SetActive(true);
        // Unlocking only moves forward: finishing level 3 with 3 unlocked stores 4, while
        // replaying level 1 with 4 unlocked leaves it unchanged.
        int LevelsUnlocked;
        if (SceneManager.GetActiveScene().name == "GamePlayForest") {
            LevelsUnlocked = PlayerPrefs.GetInt("ForestLevelUnlocked", 1);
            Debug.Log("working unlock levels are  " + LevelsUnlocked );
            int currentlevelnumber = PlayerPrefs.GetInt("forestLevelNumber", 1);
            Debug.Log("current level number in destination script   " + currentlevelnumber);
            currentlevelnumber++;
            if (currentlevelnumber>LevelsUnlocked) {
                Debug.Log("working ");
                PlayerPrefs.SetInt("ForestLevelUnlocked", currentlevelnumber);
            }
        }
        if (SceneManager.GetActiveScene().name == "Train_Mode") {
            LevelsUnlocked = PlayerPrefs.GetInt("TrainLevelUnlocked", 1);
            Debug.Log("working unlock levels are  " + LevelsUnlocked);
            int currentlevelnumber = PlayerPrefs.GetInt("TrainLevelNumber", 1);
            Debug.Log("current level number in destination script   " + currentlevelnumber);
            currentlevelnumber++;
            if (currentlevelnumber > LevelsUnlocked) {
                Debug.Log("working ");
                PlayerPrefs.SetInt("TrainLevelUnlocked", currentlevelnumber);
            }

        }
        if (SceneManager.GetActiveScene().name == "HeliCopterMode") {
            LevelsUnlocked = PlayerPrefs.GetInt("HelicopterLevelUnlocked", 1);
            Debug.Log("working unlock levels are  " + LevelsUnlocked);
            int currentlevelnumber = PlayerPrefs.GetInt("HelicopterLevelNumber", 1);
            Debug.Log("current level number in destination script   " + currentlevelnumber);
            currentlevelnumber++;
            if (currentlevelnumber > LevelsUnlocked) {
                Debug.Log("working ");
                PlayerPrefs.SetInt("HelicopterLevelUnlocked", currentlevelnumber);
            }
        }
        // RateCountGP counts completed levels across sessions.
        int count = PlayerPrefs.GetInt("RateCountGP", 0);
        count++;
        PlayerPrefs.SetInt("RateCountGP", count);
        if (FindObjectOfType<AdsSDKManager>() != null) {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
    }
}
