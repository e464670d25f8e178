/*
 * One second after an object tagged "Bus" enters this trigger, sets the fail message and calls
 * gamePlay.GameFail.
 */
using UnityEngine;
using UnityEngine.UI;

public class armyPersonRuin : MonoBehaviour
{

	public gamePlay gamePlayScript;
	public Text gameFailText;

	public string failText = "You Killed a solider.";

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag.Equals("Bus"))
		{
			Invoke("CallGameFail", 1f);
		}
	}

	void CallGameFail()
	{
		gameFailText.text = failText;
		gamePlayScript.GameFail();
	}
}
