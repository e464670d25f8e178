/*
 * Follows the same in-order checkpoint flow as LevelHandler, with the fail branch also requesting
 * an ad. At start it tells gamePlay how many paths this level uses and copies each entry of
 * plane_start_point onto the splineMove start point of the matching child of the Helicopter-tagged
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using BeeAdsSDK;


public class LevelHandlerPlaneMode : MonoBehaviour
{

    public GameObject allCheckPoints;

    public int currentPoint;
    public GameObject[] Arrows;

    #region Delegates

    public delegate void TaskComplete();

    #endregion

    #region Events

    public static event LevelHandlerPlaneMode.TaskComplete OnTaskComplete;

    #endregion


    /// <summary>
    /// One entry per helicopter path; its length becomes gamePlay.level_paths, which bounds how
    /// many chopper children helicopterwait activates.
    /// </summary>
    public int[] plane_start_point;
    GameObject helicopter;
    public GameObject LevelFail;
    int totalcheckpoints;
    public Text CashText;
    void OnEnable()
    {

        CheckPoint.OnCheckPointEnter += UpdateCheckPoint;
    }

    void OnDisable()
    {

        CheckPoint.OnCheckPointEnter -= UpdateCheckPoint;
    }


    void Start()
    {
        totalcheckpoints = allCheckPoints.transform.childCount;
        // Needs a gamePlay and a Helicopter-tagged object in the scene, with at least as many
        // helicopter children as plane_start_point entries, each carrying a splineMove.
        FindObjectOfType<gamePlay>().level_paths = plane_start_point.Length;
        helicopter = GameObject.FindGameObjectWithTag("Helicopter");
        currentPoint = 0;
        for (int i = 0; i < plane_start_point.Length; i++)
        {
            helicopter.transform.GetChild(i).gameObject.GetComponent<SWS.splineMove>().startPoint = plane_start_point[i];
        }
    }
    void Update()
    {
        if (Arrows[GameConstant.currentPlayer - 1] != null && currentPoint < allCheckPoints.transform.childCount)
        {
            Arrows[GameConstant.currentPlayer - 1].transform.LookAt(allCheckPoints.transform.GetChild(currentPoint));
        }
    }
    void UpdateCheckPoint()
    {

        // Example: with three checkpoints, the third entry makes currentPoint 3, which is neither
        // below 3 nor below 2, so the else branch pays 300 cash.
        allCheckPoints.transform.GetChild(currentPoint).gameObject.SetActive(false);
        print("checkpoint" + currentPoint);
        currentPoint++;
        Debug.Log("Total Checkpoints got:" + currentPoint);
        if (currentPoint < allCheckPoints.transform.childCount)
        {
            allCheckPoints.transform.GetChild(currentPoint).gameObject.SetActive(true);

        }
        else if (currentPoint < totalcheckpoints - 1)
        {
            print("GAme failed not enough checkpoints");
            Time.timeScale = 0;
            LevelFail.SetActive(true);
            if (FindObjectOfType<AdsSDKManager>() != null)
                FindObjectOfType<AdsSDKManager>().ShowAdd();
            SoundManager.PlaySound(SoundManager.NameOfSounds.LevelFail);
        }
        else
        {
            if (OnTaskComplete != null)
            {
                // raise the quest complete event
                int cash = PlayerPrefs.GetInt("Cash",0);
                cash += 100 * currentPoint;
                CashText.text = (100 * currentPoint) + "$ cash added";
                PlayerPrefs.SetInt("Cash", cash);
                // gamePlay.showGameOver listens here; timeScale is zeroed only after it returns.
                OnTaskComplete.Invoke();
                Debug.Log("Game Over ");
                Time.timeScale = 0;
            }
            else
            {
                Debug.Log("OnTaskComplete is null ");
            }
        }

    }

}
