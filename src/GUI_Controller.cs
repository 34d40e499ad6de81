using UnityEngine;

public class GUI_Controller : MonoBehaviour {

    public static bool resume;          // the game is neither paused nor ended
    public static bool missionfailed;   // set when the player has been defeated
    public static bool missionSuccess;  // set when the player killed all the enemies

    // Use this for initialization
    void Start ()
    {
        resume = true;
        missionfailed = false;
        missionSuccess = false;
    }

    // Update is called once per frame
    void Update ()
    {
        // once the mission has ended, store its result and show the results screen
        if (missionfailed || missionSuccess)
        {
            PlayerPrefs.SetInt("missionComplete", missionSuccess ? 1 : 0);
            Application.LoadLevel("GameOver");
        }
    }
}
