using UnityEngine;
using UnityEngine.UI;
public class BicycleSelection : MonoBehaviour
{

	public Material bicycleBody;

	public Color[] colors;  //colors of the bikes



	void Start()
	{
		// currentBike is 1-based, so bike 1 takes colors[0]; colors needs at least currentBike
		// entries.
		bicycleBody.color = colors[GameConstant.currentBike - 1];
	}

	void Update()
	{
	}

}
