/*
 * Deactivates this vehicle once it reaches z 1610 or beyond.
 */
using UnityEngine;

public class DisableVehicles : MonoBehaviour {

    
    private void Update()
    {
        if (transform.position.z >= 1610)
            gameObject.SetActive(false);

    }




}
