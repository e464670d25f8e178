/*
 * Runs the train level-selection menu. It marks unlocked levels from the TrainLevelUnlocked
 * preference, records the level the player picks, and loads either the chosen game scene or the
 * free-mode scene. A purchase through AdsSDKManager raises the unlocked count to 10. Ads are shown
 * after a delay and when leaving the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using BeeAdsSDK;

public class TrainlevelSelectionScript : MonoBehaviour
{
    public GameObject[] forestLevels;
    public GameObject[] forestSelectedLevel;
    public GameObject forestLevel;
    public GameObject Loading;
    int totalUnlockedLevel;
    public string GameMode;
    public GameObject unlockbutton;

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means purchase results reach this menu only
    /// while it is enabled.
    /// </summary>
    private void OnEnable()
    {
        AdsSDKManager.InAppResult += purchaseSuccesfull;
    }

    private void OnDisable()
    {
        AdsSDKManager.InAppResult -= purchaseSuccesfull;
    }

    void Start()
    {
        Loading.SetActive(false);
        // InactiveAllButtons activates every forestLevels entry first; the loop then deactivates
        // the first totalUnlockedLevel of them, so with 3 unlocked, entries 0 to 2 are off and the
        // rest stay on.
        InactiveAllButtons();
        totalUnlockedLevel = PlayerPrefs.GetInt("TrainLevelUnlocked", 1);

        for (int i = 0; i < totalUnlockedLevel && i < forestLevels.Length; i++)
        {
            forestLevels[i].SetActive(false);
        }
        // The purchase stores 10, so any count above 9 hides the unlock button.
        if (totalUnlockedLevel > 9)
        {
            unlockbutton.SetActive(false);
        }
        ForestLevelClicked();
        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);
        StartCoroutine(showAd(5));
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("Escape button pressed and game is quit ");
            // LoadScene finishes on the next frame, so the ad request below still runs.
            SceneManager.LoadScene("MainMenu");

            if (FindObjectOfType<AdsSDKManager>() != null)
            {
                FindObjectOfType<AdsSDKManager>().ShowAdd();
            }
        }
    }

    void InactiveAllButtons()
    {
        for (int i = 0; i < forestLevels.Length; i++)
        {
            forestLevels[i].SetActive(true);
        }

        for (int i = 0; i < forestSelectedLevel.Length; i++)
        {
            forestSelectedLevel[i].SetActive(false);
        }

        forestLevel.SetActive(false);

    }

    public void ForestLevelClicked()
    {
        forestLevel.SetActive(true);
    }

    public void BackToModeSelection()
    {
        forestLevel.SetActive(false);
    }

    /// <summary>
    /// index is 1-based: index 3 stores TrainLevelNumber 3 and activates only
    /// forestSelectedLevel[2].
    /// </summary>
    public void forestLevelClicked(int index)
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);

        PlayerPrefs.SetInt("TrainLevelNumber", index);
        // playuttonlicked loads whatever sceneToLoad holds, so a level should be picked here
        // first.
        GameConstant.sceneToLoad = GameMode;
        for (int i = 0; i < forestSelectedLevel.Length; i++)
        {
            if (i == index - 1)
            {
                forestSelectedLevel[i].SetActive(true);
            }
            else
            {
                forestSelectedLevel[i].SetActive(false);
            }


        }
    }
    public void GAmeMode()
    {
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
        SceneManager.LoadScene("Mode Selection Menu");
    }

    public void Home()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
        SceneManager.LoadScene("MainMenu");
    }

    public void playuttonlicked()
    {
        GameConstant.IsFreeMode = false;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        Loading.SetActive(true);
        SceneManager.LoadScene(GameConstant.sceneToLoad);
    }

    public void FreeMode()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        GameConstant.IsFreeMode = true;
        Loading.SetActive(true);
        // sceneToLoad is set to GamePlayForest for later use, while the scene loaded now is
        // Train_Mode.
        GameConstant.sceneToLoad = "GamePlayForest";
        SceneManager.LoadScene("Train_Mode");
    }

    public void UnlockButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().BuyInApp(GameConstant.unlocktrainmode);
        }
    }

    IEnumerator showAd(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
    }

    /// <summary>
    /// Acts only on a successful purchase of the unlocktrainmode product: it stores 10 unlocked
    /// levels and reruns Start's deactivation loop with the new count.
    /// </summary>
    private void purchaseSuccesfull(IAPResult result, string ID)
    {
        if (result.Equals(IAPResult.success))
        {
            if (ID.Equals(GameConstant.unlocktrainmode))
            {
                PlayerPrefs.SetInt("TrainLevelUnlocked", 10);
                unlockbutton.SetActive(false);
                totalUnlockedLevel = PlayerPrefs.GetInt("TrainLevelUnlocked", 1);

                for (int i = 0; i < totalUnlockedLevel && i < forestLevels.Length; i++)
                {
                    forestLevels[i].SetActive(false);
                }
            }
        }
    }
}
