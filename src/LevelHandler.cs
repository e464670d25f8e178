/*
 * Tracks progress through the children of allCheckPoints in order, pointing the current player's
 * arrow at the next one and, when CheckPoint reports an entry, moving on to the following child.
 * Passing the last one pays 100 cash per checkpoint into PlayerPrefs and raises OnTaskComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using BeeAdsSDK;
public class LevelHandler : MonoBehaviour {

    public GameObject allCheckPoints;

    public int currentPoint;

    public GameObject[] Arrows;
    int totalcheckpoints;

    #region Delegates

    public delegate void TaskComplete ();

    #endregion

    #region Events

    public static event LevelHandler.TaskComplete OnTaskComplete;

    #endregion
    public GameObject LevelFail;


    public Text cashText;

    void OnEnable() {

        CheckPoint.OnCheckPointEnter += UpdateCheckPoint;
    }

    void OnDisable() {

        CheckPoint.OnCheckPointEnter -= UpdateCheckPoint;
    }
    void Start() {
        totalcheckpoints = allCheckPoints.transform.childCount;
        currentPoint = 0;
    }
    void Update () {
        // currentPlayer is 1-based, so player 1 uses Arrows[0]; the bound check stops GetChild
        // from running past the last checkpoint.
        if(Arrows[GameConstant.currentPlayer - 1]!=null && currentPoint < allCheckPoints.transform.childCount)
            {
            Arrows[GameConstant.currentPlayer - 1].transform.LookAt(allCheckPoints.transform.GetChild(currentPoint));
        }
    }
    void UpdateCheckPoint() {
        
        // Example with five children: the fifth entry makes currentPoint 5, which fails both tests
        // below, so the level completes and adds 500 cash.
        allCheckPoints.transform.GetChild(currentPoint).gameObject.SetActive(false);
        currentPoint++;
        Debug.Log("Total Checkpoints got:" + allCheckPoints.transform.childCount);
        if (currentPoint < allCheckPoints.transform.childCount)
        {
            allCheckPoints.transform.GetChild(currentPoint).gameObject.SetActive(true);
        } else if (currentPoint < totalcheckpoints-1) {
            Time.timeScale = 0;
            LevelFail.SetActive(true);
            SoundManager.PlaySound(SoundManager.NameOfSounds.LevelFail);
        } else {
            if (OnTaskComplete != null) {

                // raise the quest complete event
                int cash = PlayerPrefs.GetInt("Cash",0);
                cash += 100 * currentPoint;
                cashText.text = (100 * currentPoint) + "$ cash added";
                PlayerPrefs.SetInt("Cash", cash);
                OnTaskComplete.Invoke();
                Debug.Log("Game Over ");
                // Time freezes after the listeners run; with no listener, nothing is paid and the
                // level does not end.
                Time.timeScale = 0;
            } else {
                Debug.Log("OnTaskComplete is null ");
            }
        }
        
    }
    

}
