/*
 * Marks a checkpoint. When the bicycle enters, it hides itself, plays the audio on the "Checkpoint
 * Sound" object and raises the static OnCheckPointEnter event.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour
{

	public delegate void checkPoint();
	public static event checkPoint OnCheckPointEnter;

	private GameObject Player;
	private GameObject checkpointsound;

	private void Start()
	{
		checkpointsound = GameObject.Find("Checkpoint Sound");
		Player = GameObject.FindGameObjectWithTag("bicycle");
	}

	private void OnTriggerEnter(Collider other)
	{

		if (other.gameObject.tag.Equals("bicycle"))
		{
			gameObject.SetActive(false);
			checkpointsound.GetComponent<AudioSource>().Play();
			if (OnCheckPointEnter != null)
			{
				OnCheckPointEnter();
			}
		}

	}

	private void Update()
	{

		// The checkpoint destroys itself once its z is more than 15 beyond the bicycle's; for
		// example, a checkpoint at z 120 goes when the bicycle is behind z 105.
		if (gameObject.transform.position.z - 15f > Player.transform.position.z)
		{
			Destroy(gameObject);
		}
	}
}
