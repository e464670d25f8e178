/*
 * Raises the static OnBallCollisionEnter event 0.3 seconds after this object hits anything tagged
 * "bicycle"; each such collision starts its own delayed raise.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BallCollision : MonoBehaviour
{

	public delegate void ballCollision();
	public static event ballCollision OnBallCollisionEnter;

	IEnumerator wait()
	{
		yield return new WaitForSeconds(0.3f);
		if (OnBallCollisionEnter != null)
		{
			OnBallCollisionEnter();
		}
	}

	private void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "bicycle")
		{
			StartCoroutine(wait());
		}
	}
}
