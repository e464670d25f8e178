/*
 * Shows policemen gathering at a checkpoint. All slots start hidden. Each object tagged
 * "Policeman" entering the trigger raises GameConstant.policeCountOnPoint, reveals the next slot
 * and is destroyed. The static DisablePoliceMan delegate lets other code hide a slot by its
 * 1-based index while this script is enabled.
 */
using UnityEngine;

public class CheckInScript : MonoBehaviour
{

	public delegate void disablepoliceman(int index);
	public static disablepoliceman DisablePoliceMan;

	public GameObject[] policemen;

	private void OnEnable()
	{
		DisablePoliceMan += new disablepoliceman(DeactivatePoliceMan);
	}
	void OnDisable()
	{
		DisablePoliceMan -= new disablepoliceman(DeactivatePoliceMan);
	}

	// in starting deactivate all policemen
	private void Awake()
	{
		for (int i = 0; i < policemen.Length; i++)
		{
			policemen[i].SetActive(false);
		}
	}

	// activate corresponding policemen
	private void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag.Equals("Policeman"))
		{
			GameConstant.policeCountOnPoint++;
			// Slots continue after earlier rounds: with 3 policemen already banked in
			// totalPoliceMen, the first arrival here makes the count 1 and reveals slot 4, which
			// is policemen[3].
			ActivatePoliceMan(GameConstant.totalPoliceMen + GameConstant.policeCountOnPoint);
			Destroy(other.gameObject);
			Debug.Log(" sub Total count is :  " + GameConstant.policeCountOnPoint);
		}
	}

	void ActivatePoliceMan(int index)
	{
		if (index <= policemen.Length)
		{
			policemen[index - 1].SetActive(true);
		}
	}

	void DeactivatePoliceMan(int index)
	{
		if (index <= policemen.Length)
		{
			policemen[index - 1].SetActive(false);
		}

	}
}
