/*
 * When an object tagged Bus enters this trigger, it turns off otherSideCollider for 25 seconds and
 * shows changeCameraButton, with its Animator enabled, for 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class switchCamera : MonoBehaviour {

   
    public GameObject changeCameraButton;

    public GameObject otherSideCollider;
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Bus")){

            otherSideCollider.SetActive(false);
            changeCameraButton.SetActive(true);

            StartCoroutine(activateOtherSideCollider(25f));

			changeCameraButton.GetComponent<Animator>().enabled =true;

            StartCoroutine(HideCamButton(5f));
        }
    }

    IEnumerator activateOtherSideCollider(float delay)
    {
        yield return new WaitForSeconds(delay);
        otherSideCollider.SetActive(true);
    }

    IEnumerator HideCamButton(float delay)
    {
        yield return new WaitForSeconds(delay);
        changeCameraButton.SetActive(false);
    }

}
