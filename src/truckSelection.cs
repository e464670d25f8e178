/*
 * Drives a selection screen that cycles through a set of vehicle or player objects, shows one at a
 * time with its stat bars, and lets the player buy locked entries with saved cash. The same
 * component serves two screens, and IsPlayerSelection chooses the PlayerPrefs key prefix ("Player"
 * or "Bike"), the value written to GameConstant and the next scene. Lock state is read from
 * PlayerPrefs into lockStatus, and showSelectedTruck uses it to switch between the buy dialogue
 * and the play button. Cash changes come from direct purchases, rewarded videos and in-app
 * purchase callbacks, which the ads manager delivers through events subscribed while the component
 * is enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class truckSelection : MonoBehaviour
{
    /// <summary>
    /// The objects to cycle through; speed, brake, acceleration, stability, cost and lockStatus are
    /// indexed in parallel, so each must be at least this long.
    /// </summary>
    public GameObject[] trucks;
    /// <summary>
    /// Zero-based index into trucks, while saved keys and GameConstant values use index + 1.
    /// </summary>
    public int selectedTruck = 0;
    public Image speedBar, brakeBar, AccelerationBar, stabilityBar;
    public float[] speed, brake, acceleration, stability;
    public GameObject unlockbutton;
    public GameObject Loading;
    public Text CashText;
    public Text StoreCash;
    public GameObject addedCashDialogue;
    public GameObject BuyDialogue;

    public GameObject BuyButton, PlayButton;

    public GameObject BuyCashDialogue;

    public Text CostText;
    public int[] cost;
    public bool[] lockStatus;
    public bool IsPlayerSelection;
    /// <summary>
    /// Set when unlock-all succeeds, but nothing in this class reads it.
    /// </summary>
    bool unlockallclicked;
    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means reward and purchase callbacks only
    /// reach this screen while it is active.
    /// </summary>
    private void OnEnable()
    {
        BeeAdsSDK.AdsSDKManager.RewardedVideo += OnWatchVideoSuccessfulFunction;
        BeeAdsSDK.AdsSDKManager.InAppResult += purchaseSuccesfull;
    }

    private void OnDisable()
    {
        BeeAdsSDK.AdsSDKManager.RewardedVideo -= OnWatchVideoSuccessfulFunction;
        BeeAdsSDK.AdsSDKManager.InAppResult -= purchaseSuccesfull;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Lock state must be loaded before showSelectedTruck, which reads lockStatus to decide
        // between the buy dialogue and the play button.
        checkLockStatus();
        showSelectedTruck(selectedTruck);
        UpdateCashBar();

        StartCoroutine(showAd(5));
        SoundManager.PlaySound(SoundManager.NameOfSounds.MainMenu);
        // A stored 1 means unlock-all was bought, so the unlock button stays hidden on later
        // visits.
        int i = PlayerPrefs.GetInt(GameConstant.unlockallcycles, 0);
        if (i == 1)
        {
            unlockbutton.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // On Android the hardware back button is reported as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }

    public void LeftButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        // Wraps backwards: with 3 entries, index 0 becomes 2.
        selectedTruck -= 1;
        if (selectedTruck < 0)
        {
            selectedTruck = trucks.Length - 1;
        }
        showSelectedTruck(selectedTruck);
    }
    public void SelectButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (IsPlayerSelection)
        {
            // Stored 1-based, so index 0 is saved as 1.
            GameConstant.currentPlayer = selectedTruck + 1;
            SceneManager.LoadScene("Mode Selection Menu");
        }
        else
        {
            GameConstant.currentBike = selectedTruck + 1;
            SceneManager.LoadScene("PlayerSelection");
        }
    }

    public void Back()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<BeeAdsSDK.AdsSDKManager>() != null)
        {
            FindObjectOfType<BeeAdsSDK.AdsSDKManager>().ShowAdd();
        }
        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Returns from the player screen to the bike screen, the step before it in the flow.
    /// </summary>
    public void Back2()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        SceneManager.LoadScene("BikeSelection");
    }

    public void RightButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        // Wraps forwards: with 3 entries, index 2 becomes 3, which equals Length and resets to 0.
        selectedTruck += 1;
        if (selectedTruck == trucks.Length)
        {
            selectedTruck = 0;
        }
        showSelectedTruck(selectedTruck);
    }
    /// <summary>
    /// Activates only the object at index and hides the rest; showBuyDialogue reads cost at
    /// selectedTruck, so callers set selectedTruck to index first.
    /// </summary>
    void showSelectedTruck(int index)
    {
        for (int i = 0; i < trucks.Length; i++)
        {
            if (i == index)
            {
                trucks[i].SetActive(true);
                if (lockStatus[i])
                {
                    showBuyDialogue();
                }
                else
                {
                    hideBuyDialogue();
                }
            }
            else
            {
                trucks[i].SetActive(false);
            }
        }
        SetStates(index);
    }

    /// <summary>
    /// Copies the entry's stats into the bars; Unity clamps fillAmount to 0–1, so stat values are
    /// meant to lie in that range.
    /// </summary>
    public void SetStates(int i)
    {
        speedBar.fillAmount = speed[i];
        AccelerationBar.fillAmount = acceleration[i];
        brakeBar.fillAmount = brake[i];
        stabilityBar.fillAmount = stability[i];
    }


    private void checkLockStatus()
    {
        // The first entry is always marked owned, so at least one entry can be played.
        if (IsPlayerSelection)
        {
            PlayerPrefs.SetInt("Player1", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Bike1", 1);
        }
        int lockStatusint = 0;
        string name = "Truck";
        for (int i = 0; i < trucks.Length; i++)
        {
            if (IsPlayerSelection)
            {
                name = "Player" + (i + 1);
            }
            else
            {
                name = "Bike" + (i + 1);
            }
            // Only a stored 1 counts as owned; a missing key reads as 0 and stays locked.
            lockStatusint = PlayerPrefs.GetInt(name, 0);
            if (lockStatusint == 1)
            {
                lockStatus[i] = false;
            }
            else
            {
                lockStatus[i] = true;
            }
        }
    }

    /// <summary>
    /// Example: with 1500 cash and a cost of 1000, 500 is saved, the entry's key is set to 1 and
    /// checkLockStatus reloads lockStatus so the play button appears.
    /// </summary>
    public void BuyButtonClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        int i = PlayerPrefs.GetInt("Cash", 0);
        int j = cost[selectedTruck];
        if (i >= j)
        {
            i -= j;
            if (IsPlayerSelection)
            {
                PlayerPrefs.SetInt("Player" + (selectedTruck + 1), 1);
            }
            else
            {
                PlayerPrefs.SetInt("Bike" + (selectedTruck + 1), 1);
            }
            PlayerPrefs.SetInt("Cash", i);
            UpdateCashBar();
            checkLockStatus();
            hideBuyDialogue();
        }
        else
        {
            // Not enough cash opens the dialogue that offers a rewarded video or a coin pack.
            BuyCashDialogue.SetActive(true);
        }
    }

    public void NoButtonClicked()
    {
        BuyCashDialogue.SetActive(false);
    }

    void UpdateCashBar()
    {
        CashText.text = PlayerPrefs.GetInt("Cash", 0) + "$";
    }

    void showBuyDialogue()
    {
        CostText.text = cost[selectedTruck] + "$";
        BuyButton.SetActive(true);
        BuyDialogue.SetActive(true);
        PlayButton.SetActive(false);
    }
    void hideBuyDialogue()
    {
        BuyButton.SetActive(false);
        BuyDialogue.SetActive(false);
        PlayButton.SetActive(true);
    }

    public void WatchVideoClicked()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.Button);
        if (FindObjectOfType<BeeAdsSDK.AdsSDKManager>() != null)
        {
            FindObjectOfType<BeeAdsSDK.AdsSDKManager>().showRewardVideo();
        }
    }

    /// <summary>
    /// Credits 200 cash only on a successful video result; other results change nothing.
    /// </summary>
    void OnWatchVideoSuccessfulFunction(BeeAdsSDK.VideoResult vr)
    {

        if (vr.Equals(BeeAdsSDK.VideoResult.success))
        {
            int i = PlayerPrefs.GetInt("Cash", 0);
            i += 200;
            PlayerPrefs.SetInt("Cash", i);
            UpdateCashBar();
            BuyCashDialogue.SetActive(false);
        }


    }

    /// <summary>
    /// Waits delay seconds before showing an ad and hiding the added-cash dialogue, so the screen
    /// is not covered as it opens.
    /// </summary>
    IEnumerator showAd(float delay)
    {
        // Start the sleep.
        yield return new WaitForSeconds(delay);
        if (FindObjectOfType<BeeAdsSDK.AdsSDKManager>() != null)
        {
            FindObjectOfType<BeeAdsSDK.AdsSDKManager>().ShowAdd();
        }
        addedCashDialogue.SetActive(false);

    }

    /// <summary>
    /// Only starts a purchase for the pack matching the amount; cash is credited later in
    /// purchaseSuccesfull, and any other amount does nothing.
    /// </summary>
    public void AddCash(int cash)
    {
        switch (cash)
        {
            case 1000:
                if(FindObjectOfType<BeeAdsSDK.AdsSDKManager>()!=null)
                    FindObjectOfType<BeeAdsSDK.AdsSDKManager>().BuyInApp(GameConstant.buycoinspack1);
                break;
            case 2000:
                if (FindObjectOfType<BeeAdsSDK.AdsSDKManager>() != null)
                    FindObjectOfType<BeeAdsSDK.AdsSDKManager>().BuyInApp(GameConstant.buycoinspack2);
                break;
            case 3000:
                if (FindObjectOfType<BeeAdsSDK.AdsSDKManager>() != null)
                    FindObjectOfType<BeeAdsSDK.AdsSDKManager>().BuyInApp(GameConstant.buycoinspack3);
                break;
            case 5000:
                if (FindObjectOfType<BeeAdsSDK.AdsSDKManager>() != null)
                    FindObjectOfType<BeeAdsSDK.AdsSDKManager>().BuyInApp(GameConstant.buycoinspack4);
                break;
        }
    }

    public void UnlockAllbutton()
    {
        if (FindObjectOfType<BeeAdsSDK.AdsSDKManager>() != null)
        {
            FindObjectOfType<BeeAdsSDK.AdsSDKManager>().BuyInApp(GameConstant.unlockallcycles);
        }
    }

    /// <summary>
    /// Matches the purchased ID against the unlock-all and coin-pack constants; only a success
    /// result changes saved data.
    /// </summary>
    void purchaseSuccesfull(BeeAdsSDK.IAPResult result, string ID)
    {
        if (result.Equals(BeeAdsSDK.IAPResult.success))
        {
            if (ID.Equals(GameConstant.unlockallcycles))
            {
                // Unlock-all sets every key of this screen ("Player" or "Bike") to 1 and clears
                // lockStatus, so no entry shows the buy dialogue.
                for (int i = 0; i < trucks.Length; i++)
                {
                    string name = (IsPlayerSelection ? "Player" : "Bike") + (i + 1);
                    PlayerPrefs.SetInt(name, 1);
                    lockStatus[i] = false;
                }
                hideBuyDialogue();
                unlockbutton.SetActive(false);
                unlockallclicked = true;
                unlockbutton.SetActive(false);
                checkLockStatus();
                // Saving this flag is what lets Start hide the unlock button on later visits.
                PlayerPrefs.SetInt(GameConstant.unlockallcycles, 1);

            }
            else if (ID.Equals(GameConstant.buycoinspack1))
            {
                // Each coin pack adds its amount to the saved cash and refreshes the displayed
                // total, matching the amounts AddCash maps to each pack.
                int i = PlayerPrefs.GetInt("Cash", 0);
                i += 1000;
                PlayerPrefs.SetInt("Cash", i);
                UpdateCashBar();

            }
            else if (ID.Equals(GameConstant.buycoinspack2))
            {
                int i = PlayerPrefs.GetInt("Cash", 0);
                i += 2000;
                PlayerPrefs.SetInt("Cash", i);
                UpdateCashBar();
            }
            else if (ID.Equals(GameConstant.buycoinspack3))
            {
                int i = PlayerPrefs.GetInt("Cash", 0);
                i += 3000;
                PlayerPrefs.SetInt("Cash", i);
                UpdateCashBar();
            }
            else if (ID.Equals(GameConstant.buycoinspack4))
            {
                int i = PlayerPrefs.GetInt("Cash", 0);
                i += 5000;
                PlayerPrefs.SetInt("Cash", i);
                UpdateCashBar();
            }



        }
    }

}
