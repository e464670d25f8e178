/*
 * When an object tagged Bus enters this trigger, it sets a failure message and calls
 * gamePlay.GameFail half a second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class waterScript : MonoBehaviour
{
    public gamePlay gamePlayScript;
    public Text gameFailText;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.Equals("Bus"))
        {
            Debug.Log("in trigger for water  ");
            Invoke("CallGameFail", 0.5f);
        }
    }

    void CallGameFail()
    {
        gameFailText.text = "Drive Safe! , Sharp turns took many lives.  ";
        gamePlayScript.GameFail();
    }
}
