/*
 * Runs the result screen after a mission, driven by PlayerPrefs keys written elsewhere:
 * missionComplete picks the win or fail label, the isFromStage flags pick which stage's unlock
 * counter to update, and a win advances currentLevel. It also stores a new high score, reports
 * HighScore to the Social leaderboard, and steps two persistent achievement counters that show a
 * banner when a higher threshold is first reached. The buttons play a click through
 * SoundController and load the Loading or Menu scene, and restartMethod undoes the level advance
 * that Start made.
 */
using UnityEngine;
using System;

public class GameOverController : MonoBehaviour {

	public GameObject missionCompleteLabel;
	public GameObject missionFailedLabel;
	public GameObject nextButton;
	public GameObject highScoreLabe;
     
    public GameObject acheivmentScore;
    public GameObject acheivmentLevel ;

    public UILabel scoreValue;
	public UILabel acheivmentScoreLabel;
	public UILabel acheivmentLevelLabel;

    void Awake()
    {
        // Adds a listener only when none is present, so coming back to this scene never stacks a
        // second AudioListener on the sound object.
        if (GameObject.Find("SoundController").GetComponent<AudioListener>() == null)
            GameObject.Find("SoundController").AddComponent<AudioListener>();
    } 
    void Start()
	{

        (PlayerPrefs.GetInt("missionComplete") == 1 ? missionCompleteLabel : missionFailedLabel ).SetActive(true);


        // Each stage flag is tested on its own, so every stage whose flag is 1 has its counter
        // updated.
        if(PlayerPrefs.GetInt("isFromStage01") == 1)
        {
            // The unlock moves only when the won level is the highest unlocked one: unlocked 3 and
            // won level 3 gives 4, but winning level 2 leaves it at 3.
            PlayerPrefs.SetInt("unloackedLevelsStage01", (PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage01")) ? PlayerPrefs.GetInt("unloackedLevelsStage01") + 1 : PlayerPrefs.GetInt("unloackedLevelsStage01"));
        }
        if (PlayerPrefs.GetInt("isFromStage02") == 1)
        {
            PlayerPrefs.SetInt("unloackedLevelsStage02", (PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage02")) ? PlayerPrefs.GetInt("unloackedLevelsStage02") + 1 : PlayerPrefs.GetInt("unloackedLevelsStage02"));
        }
        if (PlayerPrefs.GetInt("isFromStage03") == 1)
        {
            PlayerPrefs.SetInt("unloackedLevelsStage03", (PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage03")) ? PlayerPrefs.GetInt("unloackedLevelsStage03") + 1 : PlayerPrefs.GetInt("unloackedLevelsStage03"));
        }
        if (PlayerPrefs.GetInt("isFromStage04") == 1)
        {
            PlayerPrefs.SetInt("unloackedLevelsStage04", (PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage04")) ? PlayerPrefs.GetInt("unloackedLevelsStage04") + 1 : PlayerPrefs.GetInt("unloackedLevelsStage04"));
        }
        if (PlayerPrefs.GetInt("isFromStage05") == 1)
        {
            PlayerPrefs.SetInt("unloackedLevelsStage05", (PlayerPrefs.GetInt("missionComplete") == 1 && PlayerPrefs.GetInt("currentLevel") == PlayerPrefs.GetInt("unloackedLevelsStage05")) ? PlayerPrefs.GetInt("unloackedLevelsStage05") + 1 : PlayerPrefs.GetInt("unloackedLevelsStage05"));
        }

        // Must read currentLevel before the next line advances it: winning level 4 shows Next and
        // then sets currentLevel to 5, while winning level 5 hides Next.
        nextButton.SetActive((PlayerPrefs.GetInt("missionComplete")==1) && PlayerPrefs.GetInt("currentLevel") < 5); 
        // Advancing here lets nexttMethod just reload Loading for the next level.
        PlayerPrefs.SetInt("currentLevel",(PlayerPrefs.GetInt("missionComplete")==1)? PlayerPrefs.GetInt("currentLevel")+1 : PlayerPrefs.GetInt("currentLevel"));

        // GameController.Start sets this flag, so the menu music is switched once per arrival from
        // gameplay, and clearing it stops a second switch.
        if (GameController.isFromGamePlay)
        {
            GameObject.Find("SoundController").GetComponent<SoundController>().changeBGClipforMenus();
            GameController.isFromGamePlay = false;
        }


		// The test is strictly greater, so a score equal to the high score shows no new high-score
		// label.
		if(PlayerPrefs.GetInt("Score") > PlayerPrefs.GetInt("HighScore"))
		{
			
			highScoreLabe.SetActive(true);
			PlayerPrefs.SetInt("HighScore", PlayerPrefs.GetInt("Score"));
		}
		
		scoreValue.text = PlayerPrefs.GetInt("Score").ToString();

        // The callback ignores the result, so a failed report is not retried or shown.
        Social.ReportScore(PlayerPrefs.GetInt("HighScore"), "YOUR_LEADERBOARD_ID", (bool success) => {
	    });

		// Creates the counter with 0 on first run, so the key exists before scoreAcheivements
		// compares and updates it.
		PlayerPrefs.SetInt("AcheivedScoreCounter",         PlayerPrefs.HasKey("AcheivedScoreCounter")    ?    PlayerPrefs.GetInt("AcheivedScoreCounter") : 0 );
		
		scoreAcheivements();

		PlayerPrefs.SetInt("AcheivedLevelCounter",         PlayerPrefs.HasKey("AcheivedLevelCounter")    ?    PlayerPrefs.GetInt("AcheivedLevelCounter") : 0 );
		
		levelAcheivements();
	}

	
	// Update is called once per frame
	void Update () 
	{
	}
	
	public void restartMethod()
	{
            GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();

        // A win has already advanced currentLevel, so step back to replay the won level.
        PlayerPrefs.SetInt("currentLevel",(PlayerPrefs.GetInt("missionComplete")==1)? PlayerPrefs.GetInt("currentLevel")-1 : PlayerPrefs.GetInt("currentLevel"));
        Application.LoadLevel("Loading");
	}
	
	public void mainMenuMethod()
	{
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        Destroy(GameObject.Find("SoundController"));
        Application.LoadLevel("Menu");
	}

    public void nexttMethod()
    {
        GameObject.Find("SoundController").GetComponent<SoundController>().playButtonsSound();
        // Start has already advanced currentLevel on a win, so loading Loading goes to the next
        // level.
        Application.LoadLevel("Loading");
    }
    /// <summary>
    /// The checks are not exclusive, so one call can pass several thresholds: counter 0 and score
    /// 2600 pass 1500, 2000 and 2500, leaving the counter at 3 and the label at "2500". A threshold
    /// already counted never shows the banner again.
    /// </summary>
    void scoreAcheivements()
	{
		//{1500, 2000,2500,3000,3500} 

		if(PlayerPrefs.GetInt("Score") >= 1500 && PlayerPrefs.GetInt("AcheivedScoreCounter")<1)
		{
			acheivmentScore.SetActive(true);
			acheivmentScoreLabel.text = "1500";
			PlayerPrefs.SetInt("AcheivedScoreCounter",1);
		}
		if(PlayerPrefs.GetInt("Score") >= 2000 && PlayerPrefs.GetInt("AcheivedScoreCounter")<2)
		{
			acheivmentScore.SetActive(true);
			acheivmentScoreLabel.text = "2000";
			PlayerPrefs.SetInt("AcheivedScoreCounter",2);
		}
		if(PlayerPrefs.GetInt("Score") >= 2500 && PlayerPrefs.GetInt("AcheivedScoreCounter")<3)
		{
			acheivmentScore.SetActive(true);
			acheivmentScoreLabel.text = "2500";
			PlayerPrefs.SetInt("AcheivedScoreCounter",3);
		}
		if(PlayerPrefs.GetInt("Score") >= 3000 && PlayerPrefs.GetInt("AcheivedScoreCounter")<4)
		{
			acheivmentScore.SetActive(true);
			acheivmentScoreLabel.text = "3000";
			PlayerPrefs.SetInt("AcheivedScoreCounter",4);
		}
		if(PlayerPrefs.GetInt("Score") >= 3500 && PlayerPrefs.GetInt("AcheivedScoreCounter")<5)
		{
			acheivmentScore.SetActive(true);
			acheivmentScoreLabel.text = "3500";
			PlayerPrefs.SetInt("AcheivedScoreCounter",5);
		}
	}

	/// <summary>
	/// Only stages 01 to 03 count, and the highest unlock of any one of them is compared, never
	/// their sum: unlocked 12 in stage 02 reaches the 10 step. Steps cascade like the score ones,
	/// with the counter reaching at most 4.
	/// </summary>
	void levelAcheivements()
	{
		//{5, 10,15,20} 
		if((PlayerPrefs.GetInt("unloackedLevelsStage01") >= 5 || PlayerPrefs.GetInt("unloackedLevelsStage02") >= 5  || PlayerPrefs.GetInt("unloackedLevelsStage03") >= 5) && PlayerPrefs.GetInt("AcheivedLevelCounter")<1)
		{
			acheivmentLevel.SetActive(true);
			acheivmentLevelLabel.text = "5";
			PlayerPrefs.SetInt("AcheivedLevelCounter",1);
		}
		if((PlayerPrefs.GetInt("unloackedLevelsStage01") >= 10|| PlayerPrefs.GetInt("unloackedLevelsStage02") >= 10 || PlayerPrefs.GetInt("unloackedLevelsStage03") >= 10) && PlayerPrefs.GetInt("AcheivedLevelCounter")<2)
		{
			acheivmentLevel.SetActive(true);
			acheivmentLevelLabel.text = "10";
			PlayerPrefs.SetInt("AcheivedLevelCounter",2);
		}
		if((PlayerPrefs.GetInt("unloackedLevelsStage01") >= 15|| PlayerPrefs.GetInt("unloackedLevelsStage02") >= 15 || PlayerPrefs.GetInt("unloackedLevelsStage03") >= 15) && PlayerPrefs.GetInt("AcheivedLevelCounter")<3)
		{
			acheivmentLevel.SetActive(true);
			acheivmentLevelLabel.text = "15";
			PlayerPrefs.SetInt("AcheivedLevelCounter",3);
		}
		if((PlayerPrefs.GetInt("unloackedLevelsStage01") >= 20|| PlayerPrefs.GetInt("unloackedLevelsStage02") >= 20 || PlayerPrefs.GetInt("unloackedLevelsStage03") >= 20) && PlayerPrefs.GetInt("AcheivedLevelCounter")<4)
		{
			acheivmentLevel.SetActive(true);
			acheivmentLevelLabel.text = "20";
			PlayerPrefs.SetInt("AcheivedLevelCounter",4);
		}
	}
}
