using UnityEngine;

/// <summary>
/// Pauses this traffic spline while the selected truck is within 20 units and resumes it once the
/// truck moves away.
/// </summary>
public class trafficHandler : MonoBehaviour
{

    public GameObject[] trucks;
    Transform target;

    SWS.splineMove sm;
    float distance;

    bool isPaused;

    // Use this for initialization
    void Start()
    {
        int truckNumber = PlayerPrefs.GetInt("SelectedTruck", 1);
        target = trucks[truckNumber-1].transform;

        sm = this.gameObject.GetComponent<SWS.splineMove>();

        
    }

    // Update is called once per frame
    void Update()
    {

        distance = Vector3.Distance(target.position, this.gameObject.transform.position);
        if (distance < 20)
        {
            sm.Pause(0.0f);
            isPaused = true;
        }
        else
        {
            // isPaused makes Resume run once per pause instead of every frame.
            if (isPaused)
            {
                isPaused = false;
                sm.Resume();
            }
        }

    }
}
