/*
 * Runs a parking spot. While an object tagged "Bus" stays in the trigger, a radial image fills,
 * and it empties when the bus leaves. Once the image is full, SwapSpots freezes the selected
 * truck, swaps the robot controls for a cutscene camera and starts the people walking one second
 * apart. SwapPoints then stops the level timer and asks StopHandlerScript for the next spot. On
 * spots that are not final, it first waits for all the policemen to arrive.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class destinationScript : MonoBehaviour
{
	public Image parking;
	public GameObject cameraObject;

	public GameObject ParentObject;
	public GameObject[] people;
	public GameObject[] Trucks;
	public string[] clapAnimName;

	public gamePlay gamePlayScript;

	public bool isParkingFill = false;
	public bool isFinalPoint = false;

	public GameObject RobotButton;

	public delegate void resetimage();
	/// <summary>
	/// This static delegate lets other code empty and reshow the parking image while this script is
	/// enabled.
	/// </summary>
	public static resetimage ResetParkingImage;

	int currentTruckNumber;
	private void OnEnable()
	{
		ResetParkingImage += new resetimage(resetParkingImage);
	}

	void OnDisable()
	{
		ResetParkingImage -= new resetimage(resetParkingImage);
	}

	private void Awake()
	{
		parking.fillAmount = 0;
		parking.gameObject.SetActive(true);
		cameraObject.SetActive(false);

		currentTruckNumber = PlayerPrefs.GetInt("SelectedTruck", 1);
	}

	void resetParkingImage()
	{
		parking.fillAmount = 0;
		parking.gameObject.SetActive(true);
	}

	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.tag.Equals("Bus"))
		{
			if (parking.fillAmount < 1 && !isParkingFill)
			{
				
					// At 0.25 per second, the image fills after about four seconds of continuous
					// contact.
					parking.fillAmount += Time.deltaTime * 0.25f;
			}
			else
			{
				// isParkingFill lets SwapSpots run only once per spot; resetParkingImage clears
				// the image but not this flag.
				if (!isParkingFill)
				{
					isParkingFill = true;

					SwapSpots();
				}
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag.Equals("Bus"))
		{
			parking.fillAmount = 0f;
		}
	}

	public void SwapSpots()
	{

			parking.gameObject.SetActive(false);
		
			// The "SelectedTruck" value is 1-based, so truck 2 is Trucks[1].
			Trucks[currentTruckNumber - 1].GetComponent<Rigidbody>().isKinematic = true;
			
			gamePlayScript.GamePlayControlsRobot.SetActive(false);
			cameraObject.SetActive(true);
		
		for (int i = 0; i < people.Length; i++)
		{
			// Person i starts after i seconds: the first at once, the third after two.
			StartCoroutine(StartMoving(i * 1f, i));
		}
		StartCoroutine(SwapPoints(0f));


	}

	IEnumerator SwapPoints(float delay)
	{
		if (!isFinalPoint)
		{
			Debug.Log("waiting for pilice man  ");
			// CheckInScript raises policeCountOnPoint as each policeman arrives; this resumes only
			// when the count equals people.Length.
			yield return new WaitUntil(() => GameConstant.policeCountOnPoint == people.Length);
			// The count is banked here so that CheckInScript's slot numbering on the next spot
			// continues after these policemen.
			GameConstant.totalPoliceMen += GameConstant.policeCountOnPoint;
			RobotButton.SetActive(false);
			Debug.Log("wait is over  ");
			cameraObject.SetActive(false);
			gamePlayScript.GamePlayControlsRobot.SetActive(true);
		}
		else
		{
			yield return new WaitForSeconds(0f);
		}
		gamePlay.isTimeStarted = false;
		gamePlayScript.CancelInvoke("timeChekker");
		ParentObject.GetComponent<StopHandlerScript>().ActivateNewSpot();
		Debug.Log("activated new point ");

		if (GameConstant.IsFreeMode)
		{
			gamePlayScript.GamePlayControlsRobot.SetActive(true);
		}
	}

	IEnumerator StartMoving(float delay, int index)
	{
		yield return new WaitForSeconds(delay);

		if (people[index] != null)
		{
			people[index].GetComponent<MoveTowardsTarget>().enabled = true;
			people[index].GetComponent<Animation>().Play("walk");
		}

	}
}
