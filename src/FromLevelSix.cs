using UnityEngine;

public class FromLevelSix : MonoBehaviour
{
    public float upperLimit = 5;
    // Start is called before the first frame update
    void Start()
    {
        int levelNumber = PlayerPrefs.GetInt("forestLevelNumber", 1);
        // With upperLimit 5 the object shows from forest level 6; a missing key counts as level 1.
        if (levelNumber > upperLimit)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }


}
