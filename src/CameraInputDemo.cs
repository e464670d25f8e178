using DG.Tweening;
using UnityEngine;
using SWS;

//***********************************************
// Simple demonstration for custom key inputs
// it works by pausing and resuming the movement
//***********************************************
public class CameraInputDemo : MonoBehaviour
{
    private splineMove myMove;

    //text for information update
    public string infoText = "Welcome to this customized input example";

    // Use this for initialization
    void Start()
    {
        // Starting and then pausing at once leaves the object at the path start until Up is
        // pressed.
        myMove = this.gameObject.GetComponent<splineMove>();
        // start and pause the object
        myMove.StartMove();
        myMove.Pause(0.0f);
    }

    //input for custom pause & resume functions
    //simple check for resume via up key
    void Update()
    {
        // checks if moveable is still walking, if yes: ignore input
        if (myMove.tween == null 
            || myMove.tween.IsPlaying())
        {
            return;
        }

        if (Input.GetKeyDown(KeyCode.UpArrow))
        {
            myMove.Resume();
        }
    }

    //status text w/ information
    void OnGUI()
    {
        // The info box is drawn only while not moving.
        if (myMove.tween != null 
            && myMove.tween.IsPlaying())
        {
            return;
        }

        GUI.Box(new Rect(Screen.width - 150, Screen.height / 2, 150, 100), string.Empty);

        // The box spans width-150 to width. This label spans width-130 to width-20, leaving a 20
        // px margin on each side.
        Rect labelRect = new Rect(Screen.width - 130, Screen.height / 2 + 10, 110, 90);
        GUI.Label(labelRect, infoText);
    }

    //method for easy in-game text manipulation
    public void ShowInformation(string text)
    {
        infoText = text;
    }
}
