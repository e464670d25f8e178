/*
 * Runs a level's sequence of parking stops. It sets lights and skybox for the chosen weather,
 * shows one stop at a time with its objective text, and moves on each time ActivateNewSpot is
 * called. In free mode the stops loop back to the first one. Otherwise, after the last stop,
 * police-man prefab instances spawn and walk toward a target picked by the selected truck. The
 * level-complete screen then adds cash, unlocks the next forest level and may show the rating
 * dialogue. Ads are requested after a delay between stops and at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BeeAdsSDK;

public class StopHandlerScript : MonoBehaviour {
    public GameObject[] SequenceViseStops;
    public Transform[] SequenceViseTarget;
    public GameObject Car;
    public GameObject LevelComplete;
    public GameObject mainCamera;
    public GameObject Controls;
    public GameObject objectiveDialogue;
    public Text objectiveText;
    public string[] ObjectiveString;
    public SceneType sceneType;
    public GameObject rain, Snow;
    public GameObject dLight;
    public GameObject map;
    public Material DayskyBox;
    public Material NightskyBox;
    public Material RainskyBox;
    public GameObject PoliceManPrefab;
    public Transform[] newTargetToLookAt;
    public Transform[] SpawnPositions;
    Transform newTarget;
    Transform SpawnPosition;
    /// <summary>
    /// Static, so every instance shares it; Awake resets it to 0 so each level load starts from the
    /// first stop.
    /// </summary>
    static int currentIndex = 0;
    int currentTruckNumber;

    public enum SceneType
    {
        Day,
        Night,
        Rainy,
        RainyNight,
        Snow
    }

    private void Awake()
    {
        currentIndex = 0;

        // Every SceneType value has a case, so lights and skybox are set before the first stop is
        // shown.
        switch (sceneType)
        {
            
            case SceneType.Day:
                DayScene();
                break;
            case SceneType.Night:
                NightScene();
                break;
            case SceneType.Rainy:
                RainyScene();
                break;
            case SceneType.Snow:
                SnowyScene();
                break;
            case SceneType.RainyNight:
                RainyNightScene();
                break;
        }
        // Shows stop 0 and hides the rest; skipped when no stops are assigned.
        if (SequenceViseStops.Length > 0)
            ActivateCurrentStop(currentIndex);

        // SelectedTruck is 1-based with a default of 1, so truck 2 picks SpawnPositions[1] and
        // newTargetToLookAt[1]; both arrays need an entry for each selectable truck.
        currentTruckNumber = PlayerPrefs.GetInt("SelectedTruck", 1);
        SpawnPosition = SpawnPositions[currentTruckNumber - 1];
        newTarget = newTargetToLookAt[currentTruckNumber-1];
        // Zeroed here; SpawanPoliceMen later spawns this many police men.
        GameConstant.totalPoliceMen = 0;
    }

    void ActivateCurrentStop(int index)
    {

        // Only the stop at index stays active and its ObjectiveString entry becomes the objective,
        // so ObjectiveString needs at least as many entries as SequenceViseStops.
        for (int i = 0; i < SequenceViseStops.Length; i++)
        {
            if (i == index)
            {
                SequenceViseStops[i].SetActive(true);
                objectiveText.text = ObjectiveString[i];
            }else
                SequenceViseStops[i].SetActive(false);

        }
        GameConstant.policeCountOnPoint = 0;
        objectiveDialogue.SetActive(true);
		// Checked for null because the delegate may have no handler attached.
		if (destinationScript.ResetParkingImage != null) {
			destinationScript.ResetParkingImage ();
		}

    }

    /// <summary>
    /// currentIndex is incremented first, so the checks below ask whether another stop exists: with
    /// 3 stops, finishing the third makes it 3, which is not below the length.
    /// </summary>
    public void ActivateNewSpot()
    {
        currentIndex++;

        // if free mode is selected
        if (GameConstant.IsFreeMode)
        {
            // if game can activate new point for truck to park
            if (SequenceViseStops.Length > currentIndex)
            {
                StartCoroutine(showAd(2f));
                ActivateCurrentStop(currentIndex);
                // Turns car physics back on so it can drive to the next stop.
                Car.GetComponent<Rigidbody>().isKinematic = false;
                Debug.Log("activating new point free mode  " + currentIndex);
            }
            else
            {
                // Free mode wraps around: index 3 of 3 stops goes back to 0 and the route restarts
                // with the controls shown again.
                currentIndex = 0;
                ActivateCurrentStop(currentIndex);
                Car.GetComponent<Rigidbody>().isKinematic = false;
                Controls.SetActive(true); // for steering wheel related things 
            }
        }
        else // if free mode is not selected
        {
            if (SequenceViseStops.Length > currentIndex)
            {
                StartCoroutine(showAd(2f));
                ActivateCurrentStop(currentIndex);
                Car.GetComponent<Rigidbody>().isKinematic = false;
                Debug.Log("activating new point ");
            }
            else
            {
                Debug.Log("game completed  ");
                StartCoroutine(SpawanPoliceMen());
            }

        }

    }

    IEnumerator SpawanPoliceMen()
    {
        // Waiting zero seconds still yields, so spawning starts on a later frame, not inside
        // ActivateNewSpot.
        yield return new WaitForSeconds(0);
        
            for (int i = 0; i < GameConstant.totalPoliceMen; i++)
            {
                GameObject policeMan = Instantiate(PoliceManPrefab, SpawnPosition.position, Quaternion.identity);
                policeMan.GetComponent<MoveTowardsTarget>().enabled = true;
                policeMan.GetComponent<MoveTowardsTarget>().target = newTarget;
                policeMan.GetComponent<MoveTowardsTarget>().speed = 1;
                // Passes a 1-based police number.
                CheckInScript.DisablePoliceMan(i+1);
                policeMan.GetComponent<Animation>().Play("walk");
              // The pause grows with i: none after the first spawn, 0.3 s after the second, 0.6 s
              // after the third.
              yield return new WaitForSeconds(i * 0.3f);
        }
        // Waits another 1.5 s after the last spawn before the level-complete screen appears.
        yield return new WaitForSeconds(1.5f);
        showGameOver();
    }

    public void showGameOver()
    {
        SoundManager.PlaySound(SoundManager.NameOfSounds.LevelComplete);
        Controls.SetActive(false);
        mainCamera.GetComponent<AudioListener>().enabled = false;
        LevelComplete.SetActive(true);
        // Adds 500 to the stored Cash total on each completion.
        int totalCash = PlayerPrefs.GetInt("Cash", 0);
        totalCash = totalCash + 500;
        PlayerPrefs.SetInt("Cash", totalCash);

        if (GameConstant.sceneToLoad.Equals("GamePlayForest"))
        {
            int forestLevelUnlocked = PlayerPrefs.GetInt("ForestLevelUnlocked", 1);//defalut is for one
            Debug.Log("working unlock levels are  " + forestLevelUnlocked);
            //find the current level number
            int currentLevelNumber = PlayerPrefs.GetInt("forestLevelNumber", 1); //defalut is for one

            Debug.Log("current level number in destination script   " + currentLevelNumber);

            //unlock the next level 
            currentLevelNumber = currentLevelNumber + 1;

            //if current level is greater than previous level then update it
            if (currentLevelNumber > forestLevelUnlocked)
            {
                Debug.Log("working ");
                PlayerPrefs.SetInt("ForestLevelUnlocked", currentLevelNumber);
            }

            //set the current level number
            PlayerPrefs.SetInt("forestLevelNumber", currentLevelNumber);
        }

        int rateCount = PlayerPrefs.GetInt("RateCountGP", 0);
        rateCount = rateCount + 1;

        // The counter is saved on every completion, so the dialogue shows on the 3rd, 6th, 9th and
        // later multiples of three.
        if (rateCount % 3 == 0)
        {
            RateUsScript.ShowRateDailogue();
        }
        PlayerPrefs.SetInt("RateCountGP", rateCount);

        StartCoroutine(showAd(2f));
    }

    // set scenes skyboxes and lights according to the day type 
    void DayScene()
    {
        Debug.Log("Starting DayScene sceneType ");
        // Colours are 0 to 255 RGB components scaled to Unity's 0 to 1 range; the day scene leaves
        // ambient light as it is.
        dLight.GetComponent<Light>().color = new Color(214.0f / 255.0f, 227.0f / 255.0f, 251.0f / 255.0f);
        RenderSettings.skybox = DayskyBox;
    }

    void NightScene()
    {
        Debug.Log("Starting NightScene sceneType ");
        dLight.GetComponent<Light>().color = new Color(10.0f / 255.0f, 19.0f / 255.0f, 36.0f / 255.0f);
        RenderSettings.ambientLight = new Color(56.0f / 255.0f, 78.0f / 255.0f, 114.0f / 255.0f);
        RenderSettings.skybox = NightskyBox;
    }

    void RainyScene()
    {
        Debug.Log("Starting RainyScene sceneType ");
        rain.SetActive(true);
        dLight.GetComponent<Light>().color = new Color(91.0f / 255.0f, 117.0f / 255.0f, 169.0f / 255.0f);
        RenderSettings.skybox = RainskyBox;
    }
    /// <summary>
    /// Uses the rain skybox and rain light colour, with the snow object in place of rain.
    /// </summary>
    void SnowyScene()
    {
        Debug.Log("Starting SnowyScene sceneType ");
        Snow.SetActive(true);
        dLight.GetComponent<Light>().color = new Color(91.0f / 255.0f, 117.0f / 255.0f, 169.0f / 255.0f);
        RenderSettings.skybox = RainskyBox;
    }

    /// <summary>
    /// Same lighting as NightScene, plus the rain object.
    /// </summary>
    void RainyNightScene()
    {
        Debug.Log("Starting RainyNightScene sceneType ");
        rain.SetActive(true);
        dLight.GetComponent<Light>().color = new Color(10.0f / 255.0f, 19.0f / 255.0f, 36.0f / 255.0f);
        RenderSettings.ambientLight = new Color(56.0f / 255.0f, 78.0f / 255.0f, 114.0f / 255.0f);
        RenderSettings.skybox = NightskyBox;

    }
    IEnumerator showAd(float delay)
    {
        
            // Waits delay minus one second, so showAd(2f) waits 1 s, then shows an ad only if an
            // AdsSDKManager exists in the scene.
            yield return new WaitForSeconds(delay - 1);
        if (FindObjectOfType<AdsSDKManager>() != null)
        {
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        }
    }

}
