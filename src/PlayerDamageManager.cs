using UnityEngine;

/// <summary>
/// The player's health; enemies lower it through ApplyDimage, and at none left the level fails once.
/// </summary>
public class PlayerDamageManager : MonoBehaviour
{
	public float Health = 100f;
	public float RemainingHealth;
	public gamePlay GP;
	bool isGameOver = false;

	void Start()
	{
		RemainingHealth = Health;
	}

	public void ApplyDimage(float hitValue)
	{
		if (isGameOver)
		{
			return;
		}
		RemainingHealth -= hitValue;
		if (RemainingHealth <= 0)
		{
			RemainingHealth = 0;
			isGameOver = true;
			GP.GameFail();
		}
	}
}
