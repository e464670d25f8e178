/*
 * Schedules this object's destruction DestroyAfter seconds after it starts updating.
 */
using UnityEngine;

public class destroy : MonoBehaviour
{
    public float DestroyAfter = 0.5f;
	void Update()
    {
        Destroy(gameObject , DestroyAfter);
    }
}
