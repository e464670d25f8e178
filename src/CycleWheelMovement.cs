/*
 * Shows only the selected bike and keeps its visible wheels turning. Start hides every bike's
 * meshes except those of bikes[currentBike - 1]. Each Update copies the rotation of the hidden
 * driving wheels, WheelFront and WheelBack, onto cycleWheelFront and cycleWheelBack.
 */
using UnityEngine;

public class CycleWheelMovement : MonoBehaviour
{

	public GameObject WheelFront;
	public GameObject WheelBack;
	public GameObject cycleWheelFront;
	public GameObject cycleWheelBack;


	public GameObject[] bikes;
	void Start()
	{
		showBikeMesh();
	}

	void Update()
	{
		cycleWheelBack.transform.eulerAngles = WheelBack.transform.eulerAngles;
		cycleWheelFront.transform.eulerAngles = WheelFront.transform.eulerAngles;
	}

	void showBikeMesh()
	{
		
		for (int i = 0; i < bikes.Length; i++)
		{
			// currentBike is 1-based, so bikes[currentBike - 1] is the one shown.
			if (i == GameConstant.currentBike - 1)
			{
				SetMeshVisible(bikes[i].transform, true);
			}
			else
			{
				SetMeshVisible(bikes[i].transform, false);
			}
		}
	}
	/// <summary>
	/// Recurses through every child under obj. A renderer named "steer" is left as it is, while
	/// "cycleHandle" is always hidden, even on the shown bike; the children of both still follow
	/// visible.
	/// </summary>
	void SetMeshVisible(Transform obj, bool visible)
	{

		if (obj.GetComponent<MeshRenderer>() != null && !obj.name.Equals("steer") )
		{
			obj.GetComponent<MeshRenderer>().enabled = visible;

			if (obj.name.Equals("cycleHandle") )
			{
				obj.GetComponent<MeshRenderer>().enabled = false;
			}
		}

		int childCount = obj.childCount;
		if (childCount > 0)
		{
			for (int i = 0; i < childCount; i++)
			{
				SetMeshVisible(obj.GetChild(i), visible);
			}
		}

	}
}
