/*
 * Holds the activation delay that gamePlay.helicopterwait reads, and caches the bicycle-tagged
 * object at start.
 */
using UnityEngine;

public class HeliGunScript : MonoBehaviour {
    public float activationtime;
    GameObject Player;
    void Start()
    {
        Player = GameObject.FindGameObjectWithTag("bicycle");
    }

    void Update () {
	}
}
