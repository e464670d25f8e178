using UnityEngine;

/// <summary>
/// While enabled, walks this object to the target at speed units a second, facing it.
/// </summary>
public class MoveTowardsTarget : MonoBehaviour
{
	public Transform target;
	public float speed = 1f;

	void Update()
	{
		transform.LookAt(target);
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
	}
}
