/*
 * Ends the helicopter level when a Bullet-tagged body strikes this object, and each frame sets
 * Vehicles_State from the object's z position against a fixed set of bands.
 */
using System.Collections;
using UnityEngine;
using BeeAdsSDK;
public class HelicopterModeStones : MonoBehaviour {
    public GameObject Levelfail;
    public bool Vehicles_State = true;
    /// <summary>
    /// The 0.3 second delay uses scaled time, so it only runs out while the game is unpaused; the
    /// final timeScale of zero freezes play behind the fail panel.
    /// </summary>
    IEnumerator wait () {
        yield return new WaitForSeconds(0.3f);
        CancelInvoke("timeChekker");
        Levelfail.SetActive(true);
        if (FindObjectOfType<AdsSDKManager>() != null)
            FindObjectOfType<AdsSDKManager>().ShowAdd();
        Time.timeScale = 0f;
    }

    void OnCollisionEnter (Collision collide) {
        if (collide.gameObject.tag == "Bullet") {
            StartCoroutine(wait());
        }
    }

    /// <summary>
    /// Bands are inclusive at both ends and tested in order; the first match clears the flag and
    /// returns, so the trailing assignment runs only outside every band.
    /// </summary>
    void Update () {

        if(transform.position.z<=1430 && transform.position.z >= 1400) {
            Vehicles_State = false;
            return;
        }
        if(transform.position.z <= 935 && transform.position.z >= 850) {
            Vehicles_State = false;
            return;
        }
        if(transform.position.z <= 130 && transform.position.z >= -200) {
            Vehicles_State = false;
            return;
        }
        if(transform.position.z <= -1560 && transform.position.z >= -1820) {
            Vehicles_State = false;
            return;
        }
        if(transform.position.z <= -2965 && transform.position.z >= -3300) {
            Vehicles_State = false;
            return;
        }
        if(transform.position.z <= -3733 && transform.position.z >= -3950) {
            Vehicles_State = false;
            return;
        }
        if(transform.position.z <= -6245 && transform.position.z >= -6500) {
            Vehicles_State = false;
            return;
        }
        if(transform.position.z <= -8370 && transform.position.z >= -8550) {
            Vehicles_State = false;
            return;
        }
        if(transform.position.z <= -9500 && transform.position.z >= -9800) {
            Vehicles_State = false;
            return;
        }
        // Open-ended: any z at or below -11080 counts.
        if(transform.position.z <= -11080 ) {
            Vehicles_State = false;
            return;
        }
        // Example: z = 900 lies in 850..935 and leaves the flag false, while z = 1000 matches no
        // band and reaches this line.
        Vehicles_State = true;

    }
}
