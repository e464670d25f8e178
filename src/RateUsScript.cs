using UnityEngine;

/// <summary>
/// Shows the scene's rate-us dialogue when asked.
/// </summary>
public class RateUsScript : MonoBehaviour
{
	public GameObject rateUsDailogue;

	static RateUsScript instance;

	void Awake()
	{
		instance = this;
	}

	public static void ShowRateDailogue()
	{
		if (instance != null)
		{
			instance.rateUsDailogue.SetActive(true);
		}
	}
}
