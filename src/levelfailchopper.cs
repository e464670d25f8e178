/*
 * Disables the AudioSource of each active Enemy-tagged object present at start; later ones keep
 * their sound.
 */
using UnityEngine;

public class levelfailchopper : MonoBehaviour {
    GameObject[] enemy;
	void Start () {

        enemy = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (var item in enemy) {
            if(item.GetComponent<AudioSource>())
                item.GetComponent<AudioSource>().enabled =false;
        }
	}
	
	
}
