/*
 * Drives an enemy at the player each frame. Beyond DistanceFromPlayer it plays "Idle". Inside that
 * range it walks forward while facing the player, and within DistanceToAttack it attacks instead.
 * Attacks go through the player's PlayerDamageManager, and isAttacking lets only one hitTarget run
 * at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Attack : MonoBehaviour
{
	public bool InRange = false;
	public float DistanceFromPlayer;
	public float DistanceToAttack;
	public float attackPower = 10f;
	public float attackDelay = 1f;
	public Transform player;
	public float distance;
	public bool AttackNow = false;
	public bool MoveTowardsPlayer = false;
	public Animation anim;
	public string[] attackAnimationNames;
	public bool isAttacking = false;
	public PlayerDamageManager PDM;
    void Start()
    {
		anim = gameObject.GetComponent<Animation>();
		// player must be assigned before Start, because this lookup and every Update read it.
		PDM = player.GetComponent<PlayerDamageManager>();
	}

	void Update()
    {
		distance = Vector3.Distance(transform.position, player.position);

		if (distance <= DistanceFromPlayer)
		{
			InRange = true;
		}
		else
		{
			InRange = false;
			anim.CrossFade("Idle");
		}
		if (InRange)
		{
			if (distance <= DistanceToAttack)
			{
				AttackNow = true;
				AttackTarget(player);
				MoveTowardsPlayer = false;
			}
			else
			{
				AttackNow = false;
				MoveTowardsPlayer = true;
				MoveTowardsTarget(player);
			}
		}
	}

	void MoveTowardsTarget(Transform target)
	{
		transform.Translate(Vector3.forward * Time.deltaTime * 1f);
		Vector3.MoveTowards(gameObject.transform.position, target.position, 100f);
		transform.LookAt(target);
		anim.Play("walk");
	}
	void AttackTarget(Transform target)
	{
		// isAttacking stays true until hitTarget's wait ends, so with attackDelay of 1 an enemy
		// held in range deals attackPower about once per second.
		if (!isAttacking)
		{
			isAttacking = true;
			StartCoroutine(hitTarget());
		}
		transform.LookAt(target);
	}

	IEnumerator hitTarget()
	{ 
		// The int overload of Random.Range excludes its upper bound, so any entry of
		// attackAnimationNames can be picked; the array must not be empty.
		anim.CrossFade(attackAnimationNames[Random.Range (0, attackAnimationNames.Length )]);
		PDM.ApplyDimage(attackPower);
		yield return new WaitForSeconds(attackDelay);
		isAttacking = false;
	}
}
