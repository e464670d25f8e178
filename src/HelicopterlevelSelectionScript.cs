/*
 * Drives the helicopter level-selection screen: it reads the stored unlock count, hides that many
 * entries of forestLevels, records the picked level number for the gameplay scene, and loads
 * either the helicopter scene or free mode. A purchase handler, hooked up only while the component
 * is enabled, raises the unlock count to 10 and repeats the same hiding pass. Several exits
 * request an ad from AdsSDKManager when one is present.
 */
using BeeAdsSDK;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HelicopterlevelSelectionScript : MonoBehaviour {

    public GameObject[] forestLevels;
    public GameObject[] forestSelectedLevel;
    public GameObject forestLevel;
    /// <summary>
    /// Count of unlocked levels from PlayerPrefs, defaulting to 1 so the first level is open on a
    /// fresh install.
    /// </summary>
    int totalUnlockedLevel;
    public GameObject Loading;
    public string GameMode;
    public GameObject unlockbutton;
    private void OnEnable () {
        AdsSDKManager.InAppResult += purchaseSuccesfull;
    }

    private void OnDisable () {
        AdsSDKManager.InAppResult -= purchaseSuccesfull;
    }

    /// <summary>
    /// Order matters: InactiveAllButtons first turns every forestLevels entry on, and the loop then
    /// turns off the first totalUnlockedLevel of them; a stored 3 hides indices 0, 1 and 2. The
    /// Length bound keeps a count of 10 from running past a shorter array.
    /// </summary>
    void Start () {
        Loading.SetActive(false);
        InactiveAllButtons();
        totalUnlockedLevel = PlayerPrefs.GetInt("HelicopterLevelUnlocked", 1);
        for (int i = 0; i < totalUnlockedLevel && i < forestLevels.Length; i++) {
            forestLevels[i].SetActive(false);
        }
        // A count above 9, such as the 10 written after a purchase, hides the unlock button.
        if (totalUnlockedLevel>9) {
            unlockbutton.SetActive(false);
        }
        ForestLevelClicked();
        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);
        StartCoroutine(showAd(5));
    }

    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape)) {
            Debug.Log("Escape button pressed and game is quit ");
            SceneManager.LoadScene("MainMenu");
            if (FindObjectOfType<AdsSDKManager>() != null)
                FindObjectOfType<AdsSDKManager>().ShowAdd();


        }
    }
    IEnumerator showAd (float delay) {
        yield return new WaitForSeconds(delay);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
    }

    void InactiveAllButtons () {
        for (int i = 0; i < forestLevels.Length; i++) {
            forestLevels[i].SetActive(true);
        }
        for (int i = 0; i < forestSelectedLevel.Length; i++) {
            forestSelectedLevel[i].SetActive(false);
        }
        forestLevel.SetActive(false);
    }

    public void ForestLevelClicked () {
        forestLevel.SetActive(true);
    }
    public void BackToModeSelection () {
        forestLevel.SetActive(false);
    }


    /// <summary>
    /// index is 1-based: index 3 activates forestSelectedLevel[2] and deactivates the rest. The
    /// stored HelicopterLevelNumber is what gamePlay.Awake reads as the current level.
    /// </summary>
    public void forestLevelClicked (int index) {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        PlayerPrefs.SetInt("HelicopterLevelNumber", index);
        GameConstant.sceneToLoad = GameMode;
        for (int i = 0; i < forestSelectedLevel.Length; i++) {
            if (i == index - 1) {
                forestSelectedLevel[i].SetActive(true);
            } else {
                forestSelectedLevel[i].SetActive(false);
            }
        }
    }

    public void GAmeMode() {
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        SceneManager.LoadScene("Mode Selection Menu");
    }
    public void Home () {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Loads the helicopter scene by name rather than GameConstant.sceneToLoad, clearing free mode
    /// first.
    /// </summary>
    public void playuttonlicked () {
        GameConstant.IsFreeMode = false;
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        Loading.SetActive(true);
        SceneManager.LoadScene("HeliCopterMode");
    }

    public void FreeMode () {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        GameConstant.IsFreeMode = true;
        Loading.SetActive(true);
        GameConstant.sceneToLoad = "GamePlayForest";
        SceneManager.LoadScene(GameConstant.sceneToLoad);


    }
    public void UnlockButtonClicked() {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().BuyInApp(GameConstant.unlockchoppermode);
    }

    /// <summary>
    /// Acts only on a successful purchase of the chopper unlock ID; the count is written, read
    /// back, and the same hiding loop as Start is re-run.
    /// </summary>
    void purchaseSuccesfull (IAPResult result, string ID) {
        if (result.Equals(IAPResult.success) && ID.Equals(GameConstant.unlockchoppermode)) {
            PlayerPrefs.SetInt("HelicopterLevelUnlocked", 10);
            unlockbutton.SetActive(false);
            totalUnlockedLevel = PlayerPrefs.GetInt("HelicopterLevelUnlocked", 1);
            for (int i = 0; i < totalUnlockedLevel && i < forestLevels.Length; i++) {
                forestLevels[i].SetActive(false);
            }
        } 

    }
}
