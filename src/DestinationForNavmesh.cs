/*
 * Sends this object's NavMeshAgent toward destinationPoint's position as it stands at Start.
 */
using UnityEngine;

public class DestinationForNavmesh : MonoBehaviour
{
    public GameObject destinationPoint;
    void Start()
    {
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(destinationPoint.transform.position);
    }
}
