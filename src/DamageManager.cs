/*
 * Tracks an enemy's health. A hit that uses up the remaining health calls Die, which disables
 * Attack and the BoxCollider, plays a random death animation and counts the kill. When the shared
 * kill count reaches the current level's target, the game-over screen appears five seconds later
 * and time stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageManager : MonoBehaviour
{

	public float Health = 200f;
	public float RemainingHealth;
	public Animation anim;
	public string[] deathAnimationNames;
	public gamePlay GP;
	public bool IsDead = false;
	public bool IsHumen;
	bool isGameOver = false;
	void Start()
	{
		// Every enemy carrying this script resets the shared kill count in its own Start.
		GameConstant.totalKills = 0;
		anim = gameObject.GetComponent<Animation>();
		RemainingHealth = Health;
	}
	public void ApplyDimage(float hitValue)
	{
		if (IsDead)
		{
			return;
		}
		// A hit equal to or larger than what remains kills: with 200 health and hits of 25, seven
		// hits leave 25 and the eighth brings it to 0.
		if (RemainingHealth <= hitValue)
		{
			RemainingHealth = 0;
			Die();
		}
		else
		{
			RemainingHealth -= hitValue;
		}
	}

	void Die()
	{
		IsDead = true;
		gameObject.GetComponent<Attack>().enabled = false;
		gameObject.GetComponent<BoxCollider>().enabled = false;
		anim.CrossFade(deathAnimationNames[Random.Range(0, deathAnimationNames.Length)]);
		GameConstant.totalKills++;

		// currentLevel is 1-based, so level 3 reads numberOfKills[2], a target of 3 kills.
		int maximumKill = GameConstant.numberOfKills[GameConstant.currentLevel - 1];


		if (maximumKill == GameConstant.totalKills)
		{
			if (!isGameOver)
			{
				isGameOver = true;
				StartCoroutine(GameOver());
			}
		}
	}

	IEnumerator GameOver()
	{
		yield return new WaitForSeconds(5);
		GP.showGameOver();
		Time.timeScale = 0;
	}
}
